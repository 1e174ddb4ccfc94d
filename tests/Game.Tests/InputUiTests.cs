using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InputUiTests : EngineTest
{
    /// <summary>
    /// The fields are wired by reflection before Create, Initialize and Show, in that order. The 80
    /// × 80 pad gives the stick a reach of 40.
    /// </summary>
    private static (T, CommonInputReader, CommonInputUiElement, Transform) Joystick<T>() where T : CommonInputUiControllerBase
    {
        var root = new GameObject("Joystick");
        var reader = root.AddComponent<CommonInputReader>();
        var pad = new GameObject("Pad");
        var rect = (RectTransform)pad.AddComponent(typeof(RectTransform));
        rect.sizeDelta = new Vector2(80f, 80f);
        var element = pad.AddComponent<CommonInputUiElement>();
        var stick = new GameObject("Stick").transform;
        stick.SetParent(pad.transform);
        Set(element, "_rectTransform", rect);
        Set(element, "_stick", stick);
        var controller = root.AddComponent<T>();
        Set(controller, "_inputUiElement", element);
        Set(controller, "_inputReader", reader);
        controller.Create();
        controller.Initialize(null);
        controller.Show();
        return (controller, reader, element, stick);
    }

    private static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void StickFollowsTheTouchInsideThePad()
    {
        var (_, reader, element, stick) = Joystick<CommonInputUiControllerFixed>();
        Assert.True(element.gameObject.activeSelf);
        // A touch 60 out is clamped to the reach of 40. A drag to (0, 20) lies within reach and is
        // followed exactly.
        reader.OnPointerDown(At(60f, 0f));
        Assert.Equal(new Vector3(40f, 0f, 0f), stick.localPosition);
        reader.OnDrag(At(0f, 20f));
        Assert.Equal(new Vector3(0f, 20f, 0f), stick.localPosition);
        reader.OnPointerUp(At(0f, 20f));
        Assert.Equal(Vector3.zero, stick.localPosition);

        var (_, floatingReader, floatingElement, floatingStick) = Joystick<CommonInputUiControllerFloating>();
        // The floating pad moves to the touch at (100, 100). The drag to 160 is 60 out, so the pad
        // follows by 20 to 120 and the stick stays at the edge of 40.
        floatingReader.OnPointerDown(At(100f, 100f));
        floatingReader.OnDrag(At(160f, 100f));
        Assert.Equal(new Vector2(120f, 100f), floatingElement.RectTransform.anchoredPosition);
        Assert.Equal(new Vector3(40f, 0f, 0f), floatingStick.localPosition);
    }

    [Fact]
    public void HeldPressShowsTheRootAfterTheDelayAndReleaseHidesIt()
    {
        var element = new GameObject("Hold").AddComponent<SwitchableByInputUiElement>();
        var reader = element.gameObject.AddComponent<CommonInputReader>();
        var rootObject = new GameObject("Hint");
        Set(element, "_rootObject", rootObject);
        Set(element, "_inputReader", reader);
        Set(element, "_delayToShow", 0.5f);
        // Initialized twice and released twice, yet there is still one show per press and one hide
        // per release.
        element.Initialize(null);
        element.Initialize(null);
        Assert.False(rootObject.activeSelf);

        reader.OnPointerDown(At(0f, 0f));
        // 0.3 s is short of the 0.5 s delay; 0.6 s in total passes it.
        EngineLoop.RunSeconds(0.3f);
        Assert.False(rootObject.activeSelf);
        EngineLoop.RunSeconds(0.3f);
        Assert.True(rootObject.activeSelf);

        reader.OnPointerUp(At(0f, 0f));
        reader.OnPointerUp(At(0f, 0f));
        Assert.False(rootObject.activeSelf);
    }
}

public class GameStateUiTests : EngineTest
{
    [Fact]
    public void StateButtonSwitchesTheStateAndElementsShowOnlyInTheirStates()
    {
        StartGame();
        var panel = new GameObject("Panel").AddComponent<GameStateSwitchableController>();
        var shopOnly = new GameObject("ShopOnly").AddComponent<GameStateSwitchableUiElement>();
        shopOnly.transform.SetParent(panel.transform);
        Set(shopOnly, "_activeStates", new System.Collections.Generic.List<GameState> { GameState.Shop });
        var button = new GameObject("ShopButton").AddComponent<UnityEngine.UI.Button>().gameObject.AddComponent<ChangeGameStateButton>();
        Set(button, "_button", button.GetComponent<UnityEngine.UI.Button>());
        Set(button, "_switchState", GameState.Shop);

        panel.Create();
        panel.Show();
        button.Show();
        Assert.Equal(GameState.Menu, GameManager.Instance.GameState);
        Assert.False(shopOnly.gameObject.activeSelf);

        EventSystem.Click(button.gameObject);
        Assert.Equal(GameState.Shop, GameManager.Instance.GameState);
        Assert.True(shopOnly.gameObject.activeSelf);

        // Once hidden, the panel stops following state changes, so the element keeps its Shop look
        // in Game.
        panel.Hide();
        GameManager.Instance.SwitchGameState(GameState.Game);
        Assert.True(shopOnly.gameObject.activeSelf);
    }
}

public class TimingBarTests : EngineTest
{
    [Fact]
    public void IndicatorRunsAndStopGradesWhereItStands()
    {
        var bar = new GameObject("Bar").AddComponent<AnchoredPositionSuccessfulActionUiController>();
        var root = (RectTransform)new GameObject("Root").AddComponent(typeof(RectTransform));
        root.sizeDelta = new Vector2(200f, 20f);
        var arrow = (RectTransform)new GameObject("Arrow").AddComponent(typeof(RectTransform));
        var settings = ScriptableObject.CreateInstance<SuccessfulActionSettings>();
        // The bands are ordered by MaxRatio: a stop at ratio 0.5 lies past Bad's 0.3 and within
        // Perfect's 0.7.
        Set(settings, "actions", new[]
        {
            new SuccessfulActionInfo { ActionType = SuccessfulActionType.Bad, MaxRatio = 0.3f },
            new SuccessfulActionInfo { ActionType = SuccessfulActionType.Perfect, MaxRatio = 0.7f },
            new SuccessfulActionInfo { ActionType = SuccessfulActionType.Medium, MaxRatio = 1f }
        });
        Set(bar, "_arrowRootRect", root);
        Set(bar, "_movingTransform", arrow);
        Set(bar, "_settings", settings);
        Set(bar, "_runSpeed", 1f);
        Set(bar, "_runEase", DG.Tweening.Ease.Linear);

        bar.Create();
        bar.Show();
        // After 0.5 s of a linear run, the arrow stands near 100 of the 200 width, a ratio of 0.5.
        EngineLoop.RunSeconds(0.5f);
        SuccessfulActionInfo result = bar.Stop();
        float stoppedAt = arrow.anchoredPosition.x;
        // Once stopped, the arrow does not move as more time passes.
        EngineLoop.RunSeconds(0.5f);

        Assert.Equal(SuccessfulActionType.Perfect, result.ActionType);
        Assert.InRange(stoppedAt, 90f, 110f);
        Assert.Equal(stoppedAt, arrow.anchoredPosition.x);
        Assert.Equal(stoppedAt, bar.CurrentResult);

        bar.Show();
        bar.Hide();
        bar.Show();
        EngineLoop.RunSeconds(1.5f);
        Assert.Equal(SuccessfulActionType.Perfect, bar.Stop().ActionType);
    }
}

public class UiHelpersTests : EngineTest
{
    [Fact]
    public void DelayedElementFadesInAfterItsDelayUnderAutomaticControl()
    {
        var element = new GameObject("Delayed").AddComponent<CanvasGroup>().gameObject.AddComponent<DelayedShowUiElement>();
        var group = element.GetComponent<CanvasGroup>();
        foreach (var (name, value) in new (string, object)[] { ("_canvasGroup", group), ("_isAutomaticControl", true), ("_delayToShowButton", 0.5f), ("_durationToShowButton", 0.5f) })
            typeof(DelayedShowUiElement).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(element, value);

        // The 0.5 s delay and the 0.5 s fade end at 1.0 s. It is still hidden at 0.4 s and fully
        // shown at 1.1 s.
        element.Show();
        Assert.Equal(0f, group.alpha);
        Assert.False(group.interactable);
        EngineLoop.RunSeconds(0.4f);
        Assert.Equal(0f, group.alpha);
        EngineLoop.RunSeconds(0.7f);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.interactable);

        // Hiding drops alpha at once, with no fade.
        element.HideElement();
        Assert.Equal(0f, group.alpha);
    }
}

public class LayoutTests : EngineTest
{
    [Fact]
    public void FitterTakesTheSourceSizePlusPaddingOnFittedAxesOnly()
    {
        var source = (RectTransform)new GameObject("Source").AddComponent(typeof(RectTransform));
        source.sizeDelta = new Vector2(120f, 30f);
        var target = new GameObject("Target");
        var rect = (RectTransform)target.AddComponent(typeof(RectTransform));
        var fitter = target.AddComponent<CustomContentSizeFitter>();
        foreach (var (name, value) in new (string, object)[] { ("_sourceRect", source), ("_horizontalPadding", 20f), ("_verticalPadding", 10f) })
            typeof(CustomContentSizeFitter).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(fitter, value);

        fitter.HorizontalFit = CustomContentSizeFitter.FitMode.PreferredSize;
        // Only the fitted width takes 120 + 20 = 140. The height keeps a new RectTransform's
        // default of 100.
        Assert.Equal(new Vector2(140f, 100f), rect.sizeDelta);
        fitter.VerticalFit = CustomContentSizeFitter.FitMode.MinSize;
        source.sizeDelta = new Vector2(60f, 30f);
        // The source change is applied only on Show: 60 + 20 = 80 and 30 + 10 = 40.
        fitter.Show();
        Assert.Equal(new Vector2(80f, 40f), rect.sizeDelta);
    }
}

public class SwitchablesTests : EngineTest
{
    [Fact]
    public void ClickRereadsTheStateRefreshesTheLookAndCallsBackOnce()
    {
        var go = new GameObject("Toggle");
        var button = go.AddComponent<UnityEngine.UI.Button>();
        var image = go.AddComponent<UnityEngine.UI.Image>();
        var element = go.AddComponent<SwitchableUiImageElement>();
        Set(element, "_image", image);
        Set(element, "_type", SwitchableUiImageElement.SwitchType.Color);
        Set(element, "_enableColor", Color.green);
        Set(element, "_disableColor", Color.red);
        var toggle = go.AddComponent<SwitchableUiImage>();
        Set(toggle, "_button", button);
        Set(toggle, "_switchableUiElement", element);
        bool isOn = false;
        int clicks = 0;

        toggle.Initialize(() => clicks++, () => isOn);
        // A second Initialize must not add a second listener: one click gives one callback.
        toggle.Initialize(() => clicks++, () => isOn);
        Assert.Equal(Color.red, image.color);

        isOn = true;
        EventSystem.Click(go);
        Assert.Equal(Color.green, image.color);
        Assert.Equal(1, clicks);
    }
}
