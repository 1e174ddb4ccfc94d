using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensUiTest : EngineTest
{
    protected class Look : SwitchableUiElementBase
    {
        public bool IsOn;
        public override void SwitchActivity(bool isActive) => IsOn = isActive;
    }

    protected static SwitchableUiImage Toggle(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.AddComponent<Button>();
        var toggle = go.AddComponent<SwitchableUiImage>();
        Set(toggle, "_button", go.GetComponent<Button>());
        Set(toggle, "_switchableUiElement", go.AddComponent<Look>());
        return toggle;
    }

    protected static bool IsOn(Component toggle) => toggle.GetComponent<Look>().IsOn;
}

public class FinishScreensTests : ScreensUiTest
{
    [Fact]
    public void LoseScreenNextGoesBackToTheMenuAndItsHintShowsOnce()
    {
        ScreensManager screens = StartGame();
        PlayerPrefs.DeleteKey("Tutorial/NextShowOnceStep");
        GameManager.Instance.ShowFinishScreen(FinishStatuses.Lose);
        Assert.NotNull(screens.GetCurrentScreen<FinishLoseScreen>());
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);
        GameObject hint = TutorialCtrl.Instance.transform.GetChild(0).gameObject;
        Assert.True(hint.activeSelf);

        Assert.True(EventSystem.Click(screens.GetScreen<FinishLoseScreen>().transform.Find("nextButton").gameObject));
        Assert.NotNull(screens.GetCurrentScreen<MenuScreen>());
        Assert.Equal(GameState.Menu, GameManager.Instance.GameState);
        Assert.False(hint.activeSelf);

        GameManager.Instance.ShowFinishScreen(FinishStatuses.Lose);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void WinScreenPaysPerFinishedCharacterThreeTimesForTheSpecialReward()
    {
        ScreensManager screens = StartGame();
        var money = Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance;
        int balance = money.Balance;
        Assert.True(EventSystem.Click(GameObject.Find("startButton")));
        PhysicsEvents.Enter(GameObject.Find("Finish").GetComponent<Collider>(), GameObject.FindWithTag("Player").GetComponent<Collider>());
        EngineLoop.RunSeconds(1f);
        FinishWinScreen win = screens.GetCurrentScreen<FinishWinScreen>();
        Transform Child(string name) => win.transform.Find(name);
        Assert.Equal("x1", Child("finishedCharactersCountText").GetComponent<Text>().text);
        Assert.Equal("+10", Child("finishedCharactersCurrencyText").GetComponent<Text>().text);

        EventSystem.Click(Child("specialRewardButton").gameObject);
        Assert.Equal(balance + 30, money.Balance);
        Assert.False(Child("nextButton").gameObject.activeSelf || Child("specialRewardButton").gameObject.activeSelf);
        EngineLoop.RunSeconds(0.6f);
    }

    [Fact]
    public void ReviveCountsDownAndEachChoiceOrTheTimeoutEndsIt()
    {
        ScreensManager screens = StartGame();
        ReviveScreen revive = screens.GetScreen<ReviveScreen>();
        var answers = new List<bool>();
        var info = new ReviveScreenShowInfo { Callback = answers.Add };
        Text timer = revive.GetComponentInChildren<Text>(true);

        screens.ShowScreen<ReviveScreen>(info);
        Assert.Equal("5", timer.text);
        EngineLoop.RunSeconds(1.2f);
        Assert.Equal("4", timer.text);
        EventSystem.Click(revive.transform.Find("reviveButton").gameObject);
        EngineLoop.RunSeconds(4f);
        Assert.Same(revive, screens.GetCurrentScreen<ReviveScreen>());
        screens.ShowScreen<GameScreen>();
        screens.ShowScreen<ReviveScreen>(info);
        EventSystem.Click(revive.transform.Find("skipButton").gameObject);
        EngineLoop.RunSeconds(5.1f);
        Assert.Equal(new[] { true, false }, answers);

        screens.ShowScreen<GameScreen>();
        screens.ShowScreen<ReviveScreen>(info);
        EngineLoop.RunSeconds(5.1f);
        Assert.NotNull(screens.GetCurrentScreen<FinishLoseScreen>());
        Assert.False(revive.IsActive);
        Assert.Equal(2, answers.Count);
    }
}

public class MenuPanelPopupTests : ScreensUiTest
{
    [Fact]
    public void PopupSelectsItsFirstTabAndAGameStateChangeClosesIt()
    {
        StartGame();
        MenuPanelPopupBase popup = UnityEngine.Object.Instantiate(Resources.Load<MenuPanelPopupBase>("Screens/MenuPanelPopupBase"));
        var tabs = new MenuPanelButton[2];
        for (int i = 0; i < 2; i++)
        {
            tabs[i] = new GameObject("Tab" + i).AddComponent<MenuPanelButton>();
            tabs[i].transform.SetParent(popup.transform);
            Set(tabs[i], "_selectSwitchableUiImage", Toggle("Look" + i, tabs[i].transform));
            var stateButton = tabs[i].gameObject.AddComponent<ChangeGameStateButton>();
            Set(stateButton, "_button", tabs[i].gameObject.AddComponent<Button>());
            Set(stateButton, "_switchState", i == 0 ? GameState.Menu : GameState.Shop);
            Set(tabs[i], "_changeGameStateButton", stateButton);
        }
        Set(popup, "_menuPanelButtons", tabs);
        popup.Create();

        popup.Show(new ScreenBaseShowInfo());
        Assert.True(popup.IsActive);
        Assert.True(IsOn(tabs[0].transform.GetChild(0)) && !IsOn(tabs[1].transform.GetChild(0)));
        Assert.Contains("Log: Analytics event: monetization_type_opened (monetization_type: menu_panel_popup_base; )", Logs);

        EventSystem.Click(tabs[1].gameObject);
        Assert.Equal(GameState.Shop, GameManager.Instance.GameState);
        Assert.False(popup.IsActive);
        Assert.False(IsOn(tabs[1].transform.GetChild(0)));
        Logs.Clear();
        GameManager.Instance.SwitchGameState(GameState.Menu);
        Assert.Empty(Logs);
    }
}

public class UiElementsTests : ScreensUiTest
{
    private class Recorder : IEventHandler
    {
        public readonly List<string> Keys = new List<string>();
        public void OnEvent(string eventKey, params object[] pars) => Keys.Add(eventKey);
    }

    [Fact]
    public void ButtonsSendTheirKeysThroughTheEventsHub()
    {
        var recorder = new Recorder();
        foreach (var key in new[] { EventKeys.GameDraggingStart, EventKeys.GameDraggingEnd, EventKeys.GameInfoHided })
            EventsManager.Instance.Subscribe(key, recorder, true);
        var go = new GameObject("Keys");
        go.SetActive(false);
        var click = go.AddComponent<ButtonClickListener>();
        Set(click, "_key", EventKeys.GameInfoHided);
        Set(click, "_button", go.AddComponent<Button>());
        var pointer = go.AddComponent<ButtonPointerListener>();
        Set(pointer, "_downKey", EventKeys.GameDraggingStart);
        Set(pointer, "_upKey", EventKeys.GameDraggingEnd);
        go.SetActive(true);

        EventSystem.Click(go);

        Assert.Equal(new[] { EventKeys.GameDraggingStart, EventKeys.GameDraggingEnd, EventKeys.GameInfoHided }, recorder.Keys);
    }

    [Fact]
    public void PressScalesTheTargetDownAndReleaseBackUp()
    {
        var go = new GameObject("Pressable");
        go.SetActive(false);
        var listener = go.AddComponent<ButtonListener>();
        var scale = go.AddComponent<DynamicScaleComponent>();
        Set(scale, "_buttonListeners", new[] { listener });
        Set(scale, "_targetTransform", go.transform);
        Set(scale, "_downScaleLocalSettings", new DynamicVectorInfo { Duration = 0.1f, TargetVector = Vector3.one * 0.8f });
        Set(scale, "_upScaleLocalSettings", new DynamicVectorInfo { Duration = 0.1f, TargetVector = Vector3.one });
        go.SetActive(true);

        listener.OnPointerDown(null);
        EngineLoop.RunSeconds(0.2f);
        Assert.Equal(0.8f, go.transform.localScale.x, 3);
        listener.OnPointerUp(null);
        EngineLoop.RunSeconds(0.2f);
        Assert.Equal(1f, go.transform.localScale.x, 3);
    }

    [Fact]
    public void ConditionElementShowsWhenAllOrAnyOfItsCountsAreReached()
    {
        var element = new GameObject("Condition").AddComponent<ConditionUiElement>();
        var infoType = typeof(ConditionUiElement).GetNestedType("ConditionInfo", System.Reflection.BindingFlags.NonPublic);
        var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(infoType));
        foreach (var (type, target) in new[] { (ConditionUiTypes.WinsCount, 2), (ConditionUiTypes.BattlesCount, 5) })
        {
            object info = Activator.CreateInstance(infoType);
            infoType.GetField("Type").SetValue(info, type);
            infoType.GetField("TargetValue").SetValue(info, target);
            list.Add(info);
        }
        Set(element, "currentConditions", list);
        StatisticsManager.Instance.CompletedLevelsCount = 2;
        StatisticsManager.Instance.BattlesCount = 1;

        element.Show();
        Assert.False(element.gameObject.activeSelf);
        Set(element, "useOr", true);
        element.Show();
        Assert.True(element.gameObject.activeSelf);
        StatisticsManager.Instance.CompletedLevelsCount = 0;
        element.Show();
        Assert.False(element.gameObject.activeSelf);
    }

    [Fact]
    public void SelectionEffectPlaysForItsTimeThenHides()
    {
        var effect = new GameObject("Selection").AddComponent<TextAboveObject>();
        var particles = effect.gameObject.AddComponent<ParticleSystem>();
        Set(effect, "_selectionEffect", particles);
        effect.Initialize();
        Assert.False(effect.gameObject.activeSelf);

        effect.PlaySelectionEffect(new CharacterSelectionInfo { EffectTime = 0.5f });
        Assert.True(effect.gameObject.activeSelf && particles.isPlaying);
        EngineLoop.RunSeconds(0.4f);
        Assert.True(particles.isPlaying);
        EngineLoop.RunSeconds(10f);
        Assert.False(effect.gameObject.activeSelf || particles.isPlaying);
    }
}

public class ClickablesTests : ScreensUiTest
{
    [Fact]
    public void TapOnAGameButtonOfAClickableLayerPressesItAndReleaseLetsItGo()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        GameObject Key(string name, string layer, float x)
        {
            var key = new GameObject(name);
            key.layer = LayerMask.NameToLayer(layer);
            key.transform.position = new Vector3(x, 0f, 10f);
            key.AddComponent<BoxCollider>();
            return key;
        }
        var events = new List<string>();
        var seven = Key("Seven", "Keypad", 0f).AddComponent<ClickableGameButton>();
        seven.OnDownEvent += b => events.Add("down " + b.name);
        seven.OnUpEvent += b => events.Add("up " + b.name);
        var wall = Key("Wall", "Default", 3f).AddComponent<ClickableGameButton>();
        wall.OnDownEvent += b => events.Add("down " + b.name);
        var controller = new GameObject("Clickables").AddComponent<ClickableButtonsController>();
        Set(controller, "_clickableLayers", new[] { "Keypad" });
        Set(controller, "_rayDistance", 100f);
        controller.Initialize();

        foreach (var target in new[] { seven.transform, wall.transform })
        {
            Input.mousePosition = camera.WorldToScreenPoint(target.position);
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrame();
        }
        Input.mousePosition = camera.WorldToScreenPoint(seven.transform.position);
        Input.SetMouseButton(0, true);
        EngineLoop.RunFrame();
        controller.Dispose();
        Input.SetMouseButton(0, false);
        Input.SetMouseButton(0, true);
        EngineLoop.RunFrames(2);

        Assert.Equal(new[] { "down Seven", "up Seven", "down Seven", "up Seven" }, events);
    }
}

public class AnimationEventFanOutTests : ScreensUiTest
{
    private class Recorder : AnimationEventHandler
    {
        public static readonly List<string> Calls = new List<string>();
        public override void OnEvent(string eventKey) => Calls.Add(name + " " + eventKey);
    }

    [Fact]
    public void AnAnimationEventReachesEveryHandlerInListOrder()
    {
        Recorder.Calls.Clear();
        var go = new GameObject("Model");
        var combine = go.AddComponent<CombineAnimationEventHandler>();
        var second = new GameObject("Second").AddComponent<Recorder>();
        var first = new GameObject("First").AddComponent<Recorder>();
        Set(combine, "_eventHandlers", new List<AnimationEventHandler> { first, second });

        go.SendMessage("OnEvent", "Hit");

        Assert.Equal(new[] { "First Hit", "Second Hit" }, Recorder.Calls);
    }
}

public class WorldMarkersTests : ScreensUiTest
{
    private class Connector : WorldObjectConnectorBase<WorldObjectConnectorTransformTarget> { }
    private class Marker : WorldObjectConnectorUiElementBase<WorldObjectConnectorTransformTarget> { }
    private class Markers : WorldObjectConnectorUiControllerBase<WorldObjectConnectorTransformTarget, Marker> { }

    [Fact]
    public void LevelTargetsGetMarkersOverThemAndRemovedTargetsLoseTheirs()
    {
        StartGame();
        Camera camera = Camera.main;
        CommonLevel level = CommonLevelsManager.Instance.CurrentLevel;
        WorldObjectConnectorTransformTarget Target(float x)
        {
            var target = new GameObject("Target").AddComponent<WorldObjectConnectorTransformTarget>();
            target.transform.SetParent(level.transform);
            target.transform.position = new Vector3(x, 0f, 10f);
            return target;
        }
        var first = Target(-1f);
        var connector = new GameObject("Connector").AddComponent<Connector>();
        connector.transform.SetParent(level.transform);
        Set(connector, "_level", level);
        Set(connector, "_type", WorldObjectConnectorTypes.Default);
        connector.Initialize();

        var template = new GameObject("Marker").AddComponent<Marker>();
        template.gameObject.SetActive(false);
        Set(template, "_activitySwitcher", new GameObjectsSwitcher());
        var ui = new GameObject("Markers").AddComponent<Markers>();
        Set(ui, "_type", WorldObjectConnectorTypes.Default);
        Set(ui, "_elementPrefab", template);
        Set(ui, "_targetsRoot", ui.transform);
        ui.Initialize(null);
        var second = Target(1f);
        connector.AddTarget(second);

        Assert.Equal(2, ui.transform.childCount);
        Assert.Equal(camera.WorldToScreenPoint(second.transform.position), ui.transform.GetChild(1).position);
        connector.RemoveTarget(first);
        EngineLoop.RunFrame();
        Assert.Equal(1, ui.transform.childCount);
        Assert.Same(second, ui.GetComponentInChildren<Marker>(true).Target);
        connector.Dispose();
        EngineLoop.RunFrame();
        Assert.Equal(0, ui.transform.childCount);
    }
}
