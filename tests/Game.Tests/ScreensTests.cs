/*
 * Checks screen and popup management: the menu shown at start and the switch to the game screen,
 * popup stacking against the UI blocker, closing every popup with the current screen, the order of
 * calls a screen makes to its components, and the fall back to the universal screen. Visible reads
 * a screen's child Canvas, apart from IsActive, since a test checks that both the state and the
 * drawing change. BlockerIndex reaches the private blocker by reflection to read its place among
 * its siblings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensTests : EngineTest
{
    /// <summary>
    /// The first Canvas is searched among inactive children too, so a hidden screen still yields
    /// one whose enabled flag can be read.
    /// </summary>
    private static bool Visible(ScreenBase screen) => screen.GetComponentInChildren<Canvas>(true).enabled;

    [Fact]
    public void StartShowsTheMenuAndStartOpensTheGameScreen()
    {
        ScreensManager screens = StartGame();
        MenuScreen menu = screens.GetCurrentScreen<MenuScreen>();
        Assert.NotNull(menu);
        Assert.True(menu.IsActive && Visible(menu));
        Assert.False(Visible(screens.GetScreen<GameScreen>()));

        // The same click is repeated after the switch and must fail there, since the menu is no
        // longer shown.
        Assert.True(EventSystem.Click(GameObject.Find("startButton")));

        GameScreen game = screens.GetCurrentScreen<GameScreen>();
        Assert.NotNull(game);
        Assert.True(Visible(game));
        Assert.False(menu.IsActive || Visible(menu));
        Assert.False(EventSystem.Click(GameObject.Find("startButton")));
    }
}

public class PopupsTests : EngineTest
{
    [Fact]
    public void PopupShowsAboveTheBlockerAndItsCloseButtonDestroysIt()
    {
        StartGame();
        ScreensManager screens = ScreensManager.Instance;

        PopupBase popup = screens.ShowPopup<RatePopup>();
        Assert.True(popup.IsActive);
        Transform root = popup.transform.parent;
        // A new popup becomes the last child of its parent and so draws above its siblings.
        Assert.Equal(root.childCount - 1, popup.transform.GetSiblingIndex());

        // Blocking moves the blocker to the top of the same parent, above the popup; unblocking
        // sends it back to index zero.
        screens.BlockUi();
        Assert.Equal(root.childCount - 1, BlockerIndex(screens));
        screens.UnBlockUi();
        Assert.Equal(0, BlockerIndex(screens));

        Assert.True(ScreensPopupsTests.Tap(popup, "closeButtons"));
        EngineLoop.RunFrame();
        Assert.True(popup == null);
        // After the frame the manager must no longer return the destroyed popup.
        Assert.NotSame(popup, screens.GetScreen<RatePopup>());
    }

    [Fact]
    public void HidingTheCurrentScreenClosesEveryPopupWithItsHideDataAndAGoneScreenHidesQuietly()
    {
        ScreensManager screens = StartGame();
        var info = new RewardPopupShowInfo { mainReward = Resources.Load<Belnetor.ResourcesFramework.RewardSO>("Rewards/MainMoney500") };
        screens.ShowPopup<RatePopup>();
        screens.ShowPopup<RewardPopupTwoButtons>(info);
        // With any popup that the start opened, such as the daily reward's.
        PopupBase[] popups = UnityEngine.Object.FindObjectsOfType<PopupBase>().Where(p => p.IsActive).ToArray();
        Assert.True(popups.Length >= 2);
        int completed = 0;

        // The callback runs once for each popup and once more for the screen, so with three popups
        // it must reach four.
        screens.HideCurrentScreen(null, new ScreenBaseHideInfo { OnCompleteCallback = () => completed++ });
        Assert.All(popups, p => Assert.False(p.IsActive));
        Assert.Equal(popups.Length + 1, completed);

        // One frame lets the closed popups go away; hiding the rate popup by type afterwards must
        // still return normally and leave none.
        EngineLoop.RunFrame();
        screens.HideScreen<RatePopup>();
        Assert.Null(screens.GetScreen<RatePopup>());
    }

    private static int BlockerIndex(ScreensManager screens)
    {
        // The lookup depends on the field being named uiBlocker and holding a PopupBase.
        var field = typeof(ScreensManager).GetField("uiBlocker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        return ((PopupBase)field.GetValue(screens)).transform.GetSiblingIndex();
    }
}

public class ScreenLifecycleTests : EngineTest
{
    /// <summary>
    /// Awake sets the inherited button field from the Button added just before it; Click only
    /// counts.
    /// </summary>
    private class CountingButton : ButtonBase
    {
        public int Clicks;
        private void Awake() => button = GetComponent<Button>();
        protected override void Click() => Clicks++;
    }

    /// <summary>
    /// Records each IScreenComponent call in order, so the test can check the sequence the screen
    /// makes.
    /// </summary>
    private class Recorder : MonoBehaviour, IScreenComponent
    {
        public readonly System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
        public void Create() => Calls.Add("Create");
        public void Initialize(ScreenBaseShowInfo info) => Calls.Add("Initialize");
        public void Show() => Calls.Add("Show");
        public void Hide() => Calls.Add("Hide");
    }

    [Fact]
    public void ComponentsFollowTheScreenAndButtonsClickOnlyWhileShown()
    {
        // The screen is created directly rather than through the manager, so the test calls
        // Create, Show and Hide itself.
        ScreenBase screen = UnityEngine.Object.Instantiate(Resources.Load<ScreenBase>("Screens/TestScreen"));
        var child = new GameObject("CountingButton");
        child.transform.SetParent(screen.transform);
        child.AddComponent<Button>();
        var button = child.AddComponent<CountingButton>();
        var recorder = child.AddComponent<Recorder>();
        int shown = 0, hidden = 0;
        screen.OnShown += () => shown++;
        screen.OnHide += () => hidden++;

        screen.Create();
        screen.Show(new ScreenBaseShowInfo());
        // The click while shown counts, and the one after hiding must not, so Clicks ends at 1.
        EventSystem.Click(button.gameObject);
        // Even with animation requested, IsActive is false right away, since no frame runs before
        // the check.
        screen.Hide(new ScreenBaseHideInfo { ShouldHideWithAnimation = true });
        EventSystem.Click(button.gameObject);

        Assert.Equal(new[] { "Create", "Initialize", "Show", "Hide" }, recorder.Calls);
        Assert.Equal(1, button.Clicks);
        Assert.Equal((1, 1), (shown, hidden));
        Assert.False(screen.IsActive);
    }

    [Fact]
    public void HidingAScreenWithoutANewOneBringsTheUniversalScreen()
    {
        StartGame();
        ScreensManager screens = ScreensManager.Instance;
        GameScreen game = screens.ShowScreen<GameScreen>();
        Assert.Same(game, screens.GetCurrentScreen<GameScreen>());

        // With no screen named to follow, the manager must make the universal screen current and
        // active.
        screens.HideScreen<GameScreen>();

        ScreenBase universal = screens.GetUniversalScreen<ScreenBase>();
        Assert.Same(universal, screens.GetCurrentScreen<ScreenBase>());
        Assert.True(universal.IsActive);
        Assert.False(game.IsActive);
    }
}
