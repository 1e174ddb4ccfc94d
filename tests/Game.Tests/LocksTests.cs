using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lock doors of the second level as the game builds it: the saved progress is there, the
/// player starts the level, walks into a door and plays its lock screen by tapping.
/// </summary>
public abstract class LockTest : EngineTest
{
    protected static T Get<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    protected static ScreensManager StartLevel2()
    {
        PlayerPrefs.SetInt("CurrentLocationLevelIndex", 1);
        ScreensManager screens = StartGame();
        Tap("startButton");
        return screens;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>The character (the player by default) walks into the zone.</summary>
    protected static void Touch(string zone, string who = "Player") => PhysicsEvents.Enter(Find<Collider>(zone), Find<Collider>(who));

    protected static ScreensManager EnterDoor(string door)
    {
        ScreensManager screens = StartLevel2();
        Touch(door);
        return screens;
    }

    protected static void Tap(string name) => Assert.True(EventSystem.Click(GameObject.Find(name)));

    protected static void TypeDigits(string code)
    {
        foreach (char digit in code) Tap("FingerprintKey" + digit);
    }

    /// <summary>The finger stays on the area for the time (a drag).</summary>
    protected static void Hold(string area, float seconds)
    {
        var handler = GameObject.Find(area).GetComponent<IPointerDownHandler>();
        handler.OnPointerDown(new PointerEventData());
        EngineLoop.RunSeconds(seconds);
        ((IPointerUpHandler)handler).OnPointerUp(new PointerEventData());
    }

    protected static bool IsOpen(string door) =>
        GameObject.Find(door).transform.Find("DoorLeaf").GetComponent<Animator>().GetBool("Open") && !GameObject.Find(door).transform.Find("DoorLeaf").GetComponent<Collider>().enabled;
}

public class FingerprintLockTests : LockTest
{
    [Fact]
    public void WrongCodeShakesAndClearsRemoveDeletesAndTheRightCodeOpensTheDoorOnce()
    {
        ScreensManager screens = EnterDoor("FingerprintDoor");
        FingerPrintLockController controller = screens.GetCurrentScreen<FingerprintLockScreen>().LockController;
        string code = controller.CurrentCode;
        Assert.Equal(3, code.Length);
        Assert.Equal(3, controller.EmptyNumbersCount);
        string wrong = code.Substring(1) + code[0];
        var text = Get<TMPro.TextMeshProUGUI>(controller, "_enteredCodeText");

        TypeDigits(wrong + "9");
        Assert.Equal(wrong, controller.EnteredCode);
        Tap("removeGameButton");
        Assert.Equal(wrong.Substring(0, 2), text.text);
        TypeDigits(wrong.Substring(2));
        Tap("enterGameButton");
        Assert.Equal(Color.red, text.color);
        Assert.True(Get<Animator>(controller, "_enteredCodeAnimator").GetBool("Shake"));
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(Color.white, text.color);
        Assert.Equal("", controller.EnteredCode);

        TypeDigits(code);
        Tap("enterGameButton");
        Assert.Equal(Color.green, text.color);
        Assert.False(controller.IsPlaying);
        Assert.NotNull(screens.GetCurrentScreen<GameScreen>());
        EngineLoop.RunSeconds(0.2f);
        Assert.True(IsOpen("FingerprintDoor"));
        Touch("FingerprintDoor");
        Assert.False(controller.IsPlaying);
    }

    [Fact]
    public void ScannedPrintsFillTheHints()
    {
        ScreensManager screens = EnterDoor("FingerprintDoor");
        FingerPrintLockController controller = screens.GetCurrentScreen<FingerprintLockScreen>().LockController;
        // The level's main camera looks along the keypad's rays.
        Camera camera = Camera.main;
        int found = 0;
        controller.OnPrintsFound += () => found++;
        foreach (char digit in controller.CurrentCode)
        {
            Input.mousePosition = camera.WorldToScreenPoint(GameObject.Find("FingerprintKey" + digit).transform.position);
            Hold("ScannerDragArea", 1.5f);
        }
        Assert.Equal(0, controller.EmptyNumbersCount);
        Assert.Equal(1, found);
        TypeDigits(controller.CurrentCode);
        Tap("enterGameButton");
    }
}

public class LockLossTests : LockTest
{
    [Theory]
    [InlineData("FingerprintDoor", "FingerprintSkip")]
    [InlineData("CrankDoor", "CrankSkip")]
    [InlineData("ElectroDoor", "ElectroSkip")]
    public void SkippingALockLosesTheLevelAndKeepsTheDoorShut(string door, string skip)
    {
        ScreensManager screens = EnterDoor(door);
        Tap(skip);
        Assert.Equal("You lose", Get<Text>(screens.GetScreen<FinishLockScreen>(), "_finalText").text);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);
        // As after any loss, the lose screen's next goes on; the loss is sent once.
        Assert.NotNull(screens.GetCurrentScreen<FinishLoseScreen>().transform.Find("nextButton"));
        Assert.Single(Logs, l => l.Contains("level_finish"));
        EngineLoop.RunSeconds(0.2f);
        Assert.False(IsOpen(door));
    }
}

public class SimpleLockTests : LockTest
{
    [Fact]
    public void HeldDragAreaTurnsTheCrankThroughEachCheckpointAndOpensTheDoor()
    {
        ScreensManager screens = EnterDoor("CrankDoor");
        SimpleLockScreen screen = screens.GetCurrentScreen<SimpleLockScreen>();
        SimpleLockSettings settings = screen.LockController.Settings;
        Transform arrow = Get<RectTransform>(Get<ProgressBarUiController>(screen, "_progressBar"), "_arrowTransform");

        Hold("CrankDragArea", 0.5f);
        Assert.True(settings.CheckPoints[0].IsCheckpointPassed);
        Assert.False(settings.CheckPoints[1].IsCheckpointPassed);
        Assert.Equal(216f, arrow.rotation.eulerAngles.z, 2);
        Hold("CrankDragArea", 1f);
        Assert.True(settings.CheckPoints[1].IsCheckpointPassed);
        EngineLoop.RunSeconds(0.2f);
        Assert.True(IsOpen("CrankDoor"));
    }

    [Fact]
    public void TimerShowsTheRemainingTimeWarnsAndTimeOutLoses()
    {
        ScreensManager screens = EnterDoor("CrankDoor");
        TimerUiComponent timer = Get<TimerUiComponent>(screens.GetCurrentScreen<SimpleLockScreen>(), "_timerUiComponent");
        var text = Get<Text>(timer, "_timeText");
        Assert.Equal("30", text.text);
        Assert.Equal(Color.white, text.color);
        EngineLoop.RunSeconds(26.5f);
        Assert.Equal("4", text.text);
        Assert.Equal(Color.red, text.color);
        Assert.True(Get<Animator>(timer, "_animatorText").GetBool("isActive"));
        EngineLoop.RunSeconds(4f);
        Assert.NotNull(screens.GetCurrentScreen<FinishLoseScreen>());
    }
}

public class ElectroLockTests : LockTest
{
    [Fact]
    public void ConnectingBothEndsOfEveryWireLightsItAndOpensTheDoor()
    {
        ScreensManager screens = EnterDoor("ElectroDoor");
        ElectroLockController controller = screens.GetCurrentScreen<ElectroLockScreen>().LockController;
        ElectroLockSettingsInfo info = controller.Settings.Infos[0];
        MeshRenderer a = GameObject.Find("IndicatorA").GetComponent<MeshRenderer>(), b = GameObject.Find("IndicatorB").GetComponent<MeshRenderer>();
        Assert.Same(info.DisconnectedMaterial, a.sharedMaterial);

        Tap("WireA1");
        Tap("WireB1");
        Tap("WireB2");
        Assert.Same(info.ConnectedMaterial, b.sharedMaterial);
        Assert.Same(info.DisconnectedMaterial, a.sharedMaterial);
        Assert.True(controller.IsPlaying);

        Tap("WireA2");
        Tap("WireA1");
        Assert.Same(info.ConnectedMaterial, a.sharedMaterial);
        EngineLoop.RunSeconds(0.2f);
        Assert.True(IsOpen("ElectroDoor"));
    }
}
