/*
 * Drives the menu, the monetization hub, popups, the settings switches and the game screen through
 * their own buttons, running the engine loop so that animations and destruction can finish. Tap
 * finds a button by name among all children, inactive ones included, and returns what
 * EventSystem.Click reports; Hub and Close build on it, and PopupsTests also uses Tap. Each test
 * starts with StartGame(1). The settings test resets the engine loop and starts again to read its
 * switches back.
 */
using System;
using System.Linq;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensPopupsTests : RewardsTest
{
    // Taps the screen's own button of that name, as the host does.
    internal static bool Tap(Component screen, string button) =>
        EventSystem.Click(screen.GetComponentsInChildren<Button>(true).First(b => b.name == button).gameObject);

    // The menu's hub button opens the monetization hub.
    internal static Monetization.Example.MonetizationUiScreen Hub()
    {
        Assert.True(Tap(ScreensManager.Instance.GetCurrentScreen<MenuScreen>(), "hubButton"));
        return ScreensManager.Instance.GetCurrentScreen<Monetization.Example.MonetizationUiScreen>();
    }

    /// <summary>
    /// Runs one frame after the tap so that the destruction completes, then relies on Unity's
    /// overloaded == to treat the destroyed popup as null.
    /// </summary>
    private static void Close(PopupBase popup)
    {
        Assert.True(popup.IsActive);
        Assert.True(Tap(popup, "closeButtons"));
        EngineLoop.RunFrame();
        Assert.True(popup == null);
    }

    [Fact]
    public void PopupsOpenAgainAfterClosingExactTypeFirst()
    {
        StartGame(1);
        ScreensManager screens = ScreensManager.Instance;
        RateManager rate = RateManager.Instance;
        // Two rounds show that each popup type opens again once its previous instance has been
        // closed and destroyed.
        for (int i = 0; i < 2; i++)
        {
            // The last show is moved back 25 hours before each try, so the rate popup is shown in
            // both rounds and ShowsCount ends at 2.
            rate.LastShowedRateDate = DateTime.Now.AddHours(-25);
            rate.TryShowRatePopup();
            Close(screens.GetScreen<RatePopup>());

            var info = new RewardPopupShowInfo { mainReward = Resources.Load<RewardSO>("Rewards/MainMoney100") };
            // Asking for the base type with this info must yield exactly a RewardPopupTwoButtons,
            // which is then closed.
            Close(Assert.IsType<RewardPopupTwoButtons>(screens.ShowPopup<RewardPopupBase>(info)));
        }
        Assert.Equal(2, rate.ShowsCount);
    }

    [Fact]
    public void TheMenuOpensTheHubWhoseButtonsOpenTheirScreensThatCloseBackToIt()
    {
        StartGame(1);
        ScreensManager screens = ScreensManager.Instance;
        var hub = Hub();
        // Each pair is a hub button and the screen type it must open.
        foreach (var (button, type) in new[] { ("idleButton", typeof(IdleMainExampleUi)), ("dailyMissionsButton", typeof(DailyMissions.Example.DailyMissionExampleUi)),
            ("chooseRewardButton", typeof(ExampleChooseRewardScreen)), ("progressButton", typeof(ExampleProgressScreen)), ("rewardsButton", typeof(ExampleRewardUi)), ("policyButton", typeof(ExamplePrivacyPolicyUI)) })
        {
            Assert.True(Tap(hub, button));
            ScreenBase screen = screens.GetCurrentScreen<ScreenBase>();
            Assert.IsType(type, screen);
            // Opening a screen hides the hub, and its close button brings back the same hub
            // instance.
            Assert.True(screen.IsActive && !hub.IsActive);
            if (screen is DailyMissions.Example.DailyMissionExampleUi)
                Assert.Equal(DailyMissionManager.Instance.ActiveMissions.Count, screen.GetComponentsInChildren<DailyMissions.Example.DailyMissionExampleUiElement>().Length);
            Assert.True(Tap(screen, "closeButton"));
            Assert.Same(hub, screens.GetCurrentScreen<ScreenBase>());
            Assert.True(hub.IsActive && !screen.IsActive);
        }

        // The privacy screen is opened again to test its other buttons after the close button was
        // already covered.
        Assert.True(Tap(hub, "policyButton"));
        var privacy = screens.GetCurrentScreen<ExamplePrivacyPolicyUI>();
        // Acceptance is set first, so the remove button's effect shows as a change to false.
        PrivacyPolicyManager.Instance.IsAccepted = true;
        Assert.True(Tap(privacy, "removeDataButton"));
        Assert.False(PrivacyPolicyManager.Instance.IsAccepted);
        Assert.True(Tap(privacy, "showPopupAndCloseButton"));
        Assert.True(hub.IsActive && !privacy.IsActive);
        Assert.True(Tap(hub, "closeButton"));
        Assert.True(screens.GetCurrentScreen<MenuScreen>().IsActive && !hub.IsActive);
    }

    [Fact]
    public void TheMenuSettingsSwitchMusicSoundAndVibrationOffAndAStartReadsThemBack()
    {
        // This instance is taken once and read again after the restart, so both final checks read
        // the same object.
        var sound = MonetizationFramework.SoundManager.SoundManager.Instance;
        StartGame(1);
        MenuScreen menu = ScreensManager.Instance.GetCurrentScreen<MenuScreen>();
        // The screens manager outlives a test, and an earlier one may have shown this menu already.
        menu.Hide();
        ScreensManager.Instance.ShowScreen(menu);
        // A red channel of 1 on every switch image means all are on; after the restart it must be
        // 0.5 for every one.
        Assert.All(menu.GetComponentsInChildren<SwitchableUiImageElement>(true), e => Assert.Equal(1f, e.Image.color.r));
        // The music switch sits in the closed settings panel, so this click must not land.
        Assert.False(Tap(menu, "MusicButton"));
        Assert.True(Tap(menu, "settingsButton"));
        // One second lets the panel's opening scale reach one.
        EngineLoop.RunSeconds(1);
        Assert.Equal(Vector3.one, menu.transform.Find("SettingsPanel/ButtonsRoot/SfxToggle").localScale);
        foreach (string toggle in new[] { "MusicButton", "SfxButton", "VibrationButton" })
            Assert.True(Tap(menu, toggle));
        Assert.False(sound.IsAudioEnabled || sound.IsSfxEnabled || TapticPlugin.TapticManager.Instance.IsTapticEnabled);

        // A fresh start must read the switched-off settings back into both the images and the
        // managers.
        EngineLoop.Reset();
        StartGame(1);
        menu = ScreensManager.Instance.GetCurrentScreen<MenuScreen>();
        Assert.All(menu.GetComponentsInChildren<SwitchableUiImageElement>(true), e => Assert.Equal(0.5f, e.Image.color.r));
        Assert.False(sound.IsAudioEnabled || sound.IsSfxEnabled || TapticPlugin.TapticManager.Instance.IsTapticEnabled);
    }

    [Fact]
    public void TheGameScreenShowsTheLevelNumberTheLocationStripTheTutorialHintAndTheKeyCards()
    {
        StartGame(1);
        ScreensManager screens = ScreensManager.Instance;
        Assert.True(Tap(screens.GetCurrentScreen<MenuScreen>(), "startButton"));
        GameScreen game = screens.GetCurrentScreen<GameScreen>();
        CommonLevel level = CommonLevelsManager.Instance.CurrentLevel;
        // StartGame(1) starts at the first level, so the label reads "Level 1".
        Assert.Equal("Level 1", game.GetComponentsInChildren<Text>(true).First(t => t.name == "levelText").text);
        var strip = game.GetComponentInChildren<CommonLocationProgressUiController>();
        // The strip has one element for each level of the current location.
        Assert.Equal(CommonLevelsManager.Instance.CurrentLocationInfo.LevelInfos.Count, strip.GetComponentsInChildren<CommonLocationProgressUiElement>().Length);
        // Only the pressing hint is active; the three lock hints stay inactive.
        foreach (string type in new[] { "Pressing", "OpenSimpleLock", "OpenElectroLock", "OpenFingerprintLock" })
            Assert.Equal(type == "Pressing", game.transform.GetComponentsInChildren<Transform>(true).First(t => t.name == type + "Tutorial").gameObject.activeSelf);
        // There is one key card element for each key card type of the current level.
        Assert.Equal(level.KeyCardTypes.Count(), game.GetComponentsInChildren<KeyCardUiElement>().Length);
        // The strip pops in and hides itself after six seconds.
        EngineLoop.RunSeconds(1);
        Assert.Equal(Vector3.one, strip.transform.localScale);
        EngineLoop.RunSeconds(6);
        Assert.Equal(Vector3.zero, strip.transform.localScale);
    }
}
