using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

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

    protected static ScreensManager StartGame()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunFrames(3);
        return ScreensManager.Instance;
    }

    /// <summary>
    /// The fingerprint lock of the registered screen, with a keypad of ten digit keys at x = digit
    /// (z = 10), a scanner that casts one ray forward and an orthographic main camera.
    /// </summary>
    protected static FingerPrintLockController FingerprintRig(out List<FingerPrintButton> keys)
    {
        FingerPrintLockController controller = ScreensManager.Instance.GetScreen<FingerprintLockScreen>().LockController;
        keys = new List<FingerPrintButton>();
        for (int i = 0; i < 10; i++)
        {
            var key = new GameObject("key" + i);
            key.transform.position = new Vector3(i * 2, 0, 10);
            key.AddComponent<BoxCollider>();
            FingerPrintButton button = key.AddComponent<FingerPrintButton>();
            Set(button, "_number", i);
            keys.Add(button);
        }
        Set(controller, "_fingerPrintButtons", keys);
        Set(controller, "_timeOfColorChanged", 0.5f);
        Set(controller, "_wrongColor", Color.red);
        Set(controller, "_rightColor", Color.green);
        Set(controller, "_defaultColor", Color.white);

        FingerPrintFinder finder = Get<FingerPrintFinder>(controller, "_finderPrintFinder");
        var rest = new GameObject("rest");
        rest.transform.position = new Vector3(-5, 0, 5);
        Set(finder, "_defaultPoint", rest.transform);
        Set(finder, "_finishPoint", rest.transform);
        var rays = new GameObject("rays");
        rays.transform.SetParent(finder.transform, false);
        new GameObject("ray").transform.SetParent(rays.transform, false);
        Set(finder, "_raycastsForwardsRoot", rays.transform);
        Set(finder, "_finderDistanceFromCamera", 5f);
        Set(finder, "_moveAcceleration", 1000f);
        Set(finder, "_scanTime", 1f);
        Set(finder, "_delayBetweenFinds", 0.2f);

        Camera.main.tag = "Untagged";
        var camera = new GameObject("camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographic = true;
        camera.transform.position = new Vector3(9, 0, 0);
        return controller;
    }

    /// <summary>Drags the scanner over a key and holds it there for the scan time.</summary>
    protected static void Scan(FingerPrintButton key)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(key.transform.position);
        EventsManager.Instance.Send(EventKeys.GameDraggingStart);
        EngineLoop.RunSeconds(1.5f);
        EventsManager.Instance.Send(EventKeys.GameDraggingEnd);
    }

    protected static void Press(ClickableGameButton button) => Assert.True(EventSystem.Click(button.gameObject));

    protected static void TypeDigits(List<FingerPrintButton> keys, string code)
    {
        foreach (char digit in code) Press(keys[digit - '0']);
    }
}

public class FingerprintLockTests : LockTest
{
    [Fact]
    public void ScannedPrintsFillTheHintsAndTheRightCodeOpensTheLock()
    {
        ScreensManager screens = StartGame();
        ScreenBase menu = screens.GetCurrentScreen<ScreenBase>();
        FingerPrintLockController controller = FingerprintRig(out var keys);
        controller.SetSettings(new FingerPrintLockSettings { NumbersCount = 2, GameTime = 60 });
        bool? result = null;
        int found = 0;
        controller.OnLockOpened += x => result = x;
        controller.OnPrintsFound += () => found++;
        controller.Show();

        Assert.Same(screens.GetScreen<FingerprintLockScreen>(), screens.GetCurrentScreen<FingerprintLockScreen>());
        string code = controller.CurrentCode;
        Assert.Equal(2, code.Length);
        Assert.Equal(2, controller.EmptyNumbersCount);

        Scan(keys[code[1] - '0']);
        Assert.Equal(1, controller.EmptyNumbersCount);
        Assert.Equal(0, found);
        Scan(keys[code[0] - '0']);
        Assert.Equal(0, controller.EmptyNumbersCount);
        Assert.Equal(1, found);

        TypeDigits(keys, code);
        Assert.Equal(code, controller.EnteredCode);
        Press(Get<ClickableGameButton>(controller, "_enterGameButton"));

        Assert.Equal(Color.green, Get<TextMeshProUGUI>(controller, "_enteredCodeText").color);
        Assert.True(result);
        Assert.False(controller.IsPlaying);
        Assert.Same(menu, screens.GetCurrentScreen<ScreenBase>());
    }

    [Fact]
    public void WrongCodeShakesAndClearsRemoveDeletesAndTimeOutLoses()
    {
        ScreensManager screens = StartGame();
        FingerPrintLockController controller = FingerprintRig(out var keys);
        controller.SetSettings(new FingerPrintLockSettings { NumbersCount = 3, GameTime = 2 });
        bool? result = null;
        controller.OnLockOpened += x => result = x;
        controller.Show();
        string code = controller.CurrentCode;
        string wrong = code.Substring(1) + code[0];
        var text = Get<TextMeshProUGUI>(controller, "_enteredCodeText");

        TypeDigits(keys, wrong + "9");
        Assert.Equal(wrong, controller.EnteredCode);
        Press(Get<ClickableGameButton>(controller, "_removeGameButton"));
        Assert.Equal(wrong.Substring(0, 2), text.text);
        TypeDigits(keys, wrong.Substring(2));
        Press(Get<ClickableGameButton>(controller, "_enterGameButton"));
        Assert.Equal(Color.red, text.color);
        Assert.True(Get<Animator>(controller, "_enteredCodeAnimator").GetBool("Shake"));
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(Color.white, text.color);
        Assert.Equal("", controller.EnteredCode);
        Assert.Null(result);

        EngineLoop.RunSeconds(2f);
        Assert.False(result);
        Assert.False(controller.IsPlaying);
        FinishLockScreen finish = screens.GetScreen<FinishLockScreen>();
        Assert.Equal("You lose", Get<Text>(finish, "_finalText").text);
    }

    [Fact]
    public void TimerShowsTheRemainingTimeAndWarnsBelowItsWarningTime()
    {
        ScreensManager screens = StartGame();
        FingerPrintLockController controller = FingerprintRig(out _);
        TimerUiComponent timer = Get<TimerUiComponent>(screens.GetScreen<FingerprintLockScreen>(), "_timerUiComponent");
        Set(timer, "_gameTime", "F1");
        Set(timer, "_warningTime", 2f);
        Set(timer, "_warningTextColor", Color.red);
        Set(timer, "_defaultTextColor", Color.white);
        controller.SetSettings(new FingerPrintLockSettings { NumbersCount = 1, GameTime = 4 });
        controller.Show();
        var text = Get<Text>(timer, "_timeText");
        Assert.Equal("4.0", text.text);
        Assert.Equal(Color.white, text.color);

        EngineLoop.RunSeconds(2.5f);
        Assert.Equal("1.5", text.text);
        Assert.Equal(Color.red, text.color);
        Assert.True(Get<Animator>(timer, "_animatorText").GetBool("isActive"));
        EngineLoop.RunSeconds(2f);
        Assert.False(controller.IsPlaying);
    }

    [Fact]
    public void SkipLosesOnlyThisGameAndTheFinishScreenShowsTheResult()
    {
        ScreensManager screens = StartGame();
        FingerPrintLockController controller = FingerprintRig(out var keys);
        var results = new List<string>();
        controller.SetSettings(new FingerPrintLockSettings { NumbersCount = 1, GameTime = 60 });
        controller.OnLockOpened += x => results.Add("first " + x);
        controller.Show();
        Assert.True(EventSystem.Click(Get<Button>(screens.GetScreen<FingerprintLockScreen>(), "_skipButton").gameObject));

        Assert.Equal(new[] { "first False" }, results);
        Assert.False(controller.IsPlaying);
        FinishLockScreen finish = screens.GetScreen<FinishLockScreen>();
        Assert.Equal("You lose", Get<Text>(finish, "_finalText").text);
        Assert.NotNull(screens.GetCurrentScreen<FinishLoseScreen>().transform.Find("nextButton"));
        Assert.Single(Logs, l => l.Contains("level_finish"));
        Assert.True(GameManager.Instance.CurrentLevel.IsLevelFinished);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);

        controller.SetSettings(new FingerPrintLockSettings { NumbersCount = 1, GameTime = 60 });
        controller.OnLockOpened += x => results.Add("second " + x);
        controller.Show();
        TypeDigits(keys, controller.CurrentCode);
        Press(Get<ClickableGameButton>(controller, "_enterGameButton"));
        Assert.Equal(new[] { "first False", "second True" }, results);

        GameManager.Instance.GameOver(true);
        Assert.Equal("Lock opened!", Get<Text>(finish, "_finalText").text);
        Assert.True(Get<ParticleSystem>(finish, "_winParticle").isPlaying);
        Get<ParticleSystem>(finish, "_winParticle").Stop();
    }
}

public class SimpleLockTests : LockTest
{
    [Fact]
    public void HeldCrankTurnsTheDialAndEachCheckpointIsNotifiedOnceUntilTheLockOpens()
    {
        ScreensManager screens = StartGame();
        SimpleLockScreen screen = screens.GetScreen<SimpleLockScreen>();
        SimpleLockController controller = screen.LockController;
        Set(controller, "_crankSpeed", 10f);
        var settings = new SimpleLockSettings
        {
            GameTime = 30, MaxStep = 10, RotationAtStart = -2,
            CheckPoints = new[]
            {
                new SimpleLockSettings.CheckPoint { Stage = SimpleLockController.StageType.Warning, FullscreenDelta = -1, WarningDelta = -3 },
                new SimpleLockSettings.CheckPoint { Stage = SimpleLockController.StageType.Success, FullscreenDelta = -1, WarningDelta = -3 },
            }
        };
        controller.SetSettings(settings);
        bool? result = null;
        controller.OnLockOpened += x => result = x;
        controller.Show();

        ProgressBarUiController dial = Get<ProgressBarUiController>(screen, "_progressBar");
        Assert.Equal(4, Get<RectTransform>(dial, "_backgroundBar").childCount);
        Transform arrow = Get<RectTransform>(dial, "_arrowTransform");

        EventsManager.Instance.Send(EventKeys.GameDraggingStart);
        for (int i = 0; i < 120 && !settings.CheckPoints[0].IsCheckpointPassed; i++) EngineLoop.RunFrame();
        EventsManager.Instance.Send(EventKeys.GameDraggingEnd);
        Assert.Equal(288f, arrow.rotation.eulerAngles.z, 2);
        EngineLoop.RunFrames(30);
        Assert.False(settings.CheckPoints[1].IsCheckpointPassed);
        Assert.Null(result);

        EventsManager.Instance.Send(EventKeys.GameDraggingStart);
        EngineLoop.RunSeconds(1f);
        Assert.True(settings.CheckPoints[1].IsCheckpointPassed);
        Assert.True(result);
        Assert.NotSame(screen, screens.GetCurrentScreen<ScreenBase>());
    }
}

public class ElectroLockTests : LockTest
{
    [Fact]
    public void ConnectingBothEndsOfEveryWireLightsItAndOpensTheLock()
    {
        ScreensManager screens = StartGame();
        ElectroLockController controller = screens.GetScreen<ElectroLockScreen>().LockController;
        var on = new Material((Shader)null);
        var off = new Material((Shader)null);
        var elements = new LockElement[2];
        for (int i = 0; i < 2; i++)
        {
            elements[i].Indicator = new GameObject("indicator" + i).AddComponent<MeshRenderer>();
            elements[i].Connector1 = new GameObject("a" + i).AddComponent<Connector>();
            elements[i].Connector2 = new GameObject("b" + i).AddComponent<Connector>();
        }
        Set(controller, "_lockElements", elements);
        controller.SetSettings(new ElectroLockSettings
        {
            GameTime = 30,
            Infos = new[] { new ElectroLockSettingsInfo { Type = ConnectorType.None, ConnectedMaterial = on, DisconnectedMaterial = off } }
        });
        bool? result = null;
        controller.OnLockOpened += x => result = x;
        controller.Show();
        Assert.Same(off, elements[0].Indicator.sharedMaterial);

        Press(elements[0].Connector1);
        Press(elements[1].Connector1);
        Press(elements[1].Connector2);
        Assert.Same(on, elements[1].Indicator.sharedMaterial);
        Assert.Same(off, elements[0].Indicator.sharedMaterial);
        Assert.Null(result);

        Press(elements[0].Connector2);
        Press(elements[0].Connector1);
        Assert.Same(on, elements[0].Indicator.sharedMaterial);
        Assert.True(result);
    }
}
