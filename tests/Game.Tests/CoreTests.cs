/*
 * Tests the singleton bases, the CustomUpdater's scaled and unscaled registers, Timer and
 * UnscaledTimer, and DelayManager, by moving time with EngineLoop.RunFrames or RunSeconds and
 * setting Time.timeScale to 0 to freeze scaled time. Each assert checks a count, an order or an
 * identity after that time has passed, such as how often something ticked or which delayed
 * callbacks have fired. Timers and delays rely on the engine loop being pumped; nothing fires
 * between calls unless frames run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CustomUpdate;
using UnityEngine;
using Xunit;

public class SingletonTests : EngineTest
{
    /// <summary>
    /// Initialized counts Initialize calls, so a test can show that creating and fetching the
    /// instance runs it only once.
    /// </summary>
    private class CountingService : Singleton<CountingService>
    {
        public int Initialized;
        public override void Initialize() => Initialized++;
    }

    private class CountingComponent : SingletonMonoBehaviour<CountingComponent>
    {
        public int Initialized;
        public override void Initialize() => Initialized++;
    }

    private class LoadedSettings : ScriptableSingleton<LoadedSettings>
    {
        public int Value;
    }

    [Fact]
    public void ScriptableSingletonIsLoadedFromResourcesByItsName()
    {
        string root = Resources.RootPath;
        // The root points at this test's folder, where LoadedSettings.json gives Value 7; the
        // singleton is found by its class name, and the old root is restored in the finally block.
        Resources.RootPath = Path.Combine(DataPath, "Resources");
        Directory.CreateDirectory(Resources.RootPath);
        File.WriteAllText(Path.Combine(Resources.RootPath, "LoadedSettings.json"), "{\"Value\": 7}");
        try
        {
            Assert.Equal(7, LoadedSettings.Instance.Value);
            Assert.Same(LoadedSettings.Instance, LoadedSettings.Instance);
        }
        finally
        {
            Resources.RootPath = root;
        }
    }

    [Fact]
    public void PlainSingletonIsCreatedOnceAndInitializedOnce()
    {
        CountingService first = CountingService.Instance;
        Assert.Same(first, CountingService.Instance);
        Assert.Equal(1, first.Initialized);
    }

    [Fact]
    public void ComponentSingletonLivesOnItsOwnObjectAcrossScenes()
    {
        CountingComponent first = CountingComponent.Instance;
        // After a reset and two frames the component must still exist, be the same instance, be
        // initialized only once and be the only one in the scene.
        EngineLoop.Reset();
        EngineLoop.RunFrames(2);

        // The != comparison uses Unity's overloaded operator, which also reports a destroyed
        // object as null; Assert.NotNull would not.
        Assert.True(first != null);
        Assert.Same(first, CountingComponent.Instance);
        Assert.Equal(1, first.Initialized);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CountingComponent>());
    }
}

public class CustomUpdaterTests : EngineTest
{
    private class Recorder : ICustomUpdate
    {
        public readonly List<float> Deltas = new List<float>();
        public Action OnTick;
        public void CustomUpdate(float deltaTime) { Deltas.Add(deltaTime); OnTick?.Invoke(); }
    }

    [Fact]
    public void ScaledObjectsStopWhileTimeIsFrozenAndUnscaledOnesGoOn()
    {
        var scaled = new Recorder();
        var unscaled = new Recorder();
        CustomUpdater.Instance.Register(scaled);
        CustomUpdater.Instance.RegisterUnscaled(unscaled);
        // Five frames at normal scale; the scaled count may be 3 to 5.
        EngineLoop.RunFrames(5);
        int scaledTicks = scaled.Deltas.Count;

        Time.timeScale = 0f;
        // With Time.timeScale at 0 the scaled recorder gains no ticks, while the unscaled one
        // ticks on every frame: 10 over both runs, each with the full FrameTime as its delta.
        EngineLoop.RunFrames(5);
        CustomUpdater.Instance.Unregister(scaled);
        CustomUpdater.Instance.UnregisterUnscaled(unscaled);

        Assert.InRange(scaledTicks, 3, 5);
        Assert.Equal(scaledTicks, scaled.Deltas.Count);
        Assert.Equal(10, unscaled.Deltas.Count);
        Assert.All(unscaled.Deltas, d => Assert.Equal(EngineLoop.FrameTime, d, 5));
    }

    [Fact]
    public void AnObjectMayUnregisterFromInsideItsTick()
    {
        var recorder = new Recorder();
        // The recorder unregisters itself during its own tick; over three frames it records
        // exactly one tick and the update loop keeps running.
        recorder.OnTick = () => CustomUpdater.Instance.UnregisterUnscaled(recorder);
        CustomUpdater.Instance.RegisterUnscaled(recorder);

        EngineLoop.RunFrames(3);

        Assert.Single(recorder.Deltas);
    }
}

public class TimerTests : EngineTest
{
    [Fact]
    public void TimerTicksThenCompletesOnce()
    {
        var timer = new Timer();
        int completed = 0, ticks = 0;
        timer.OnTick += _ => ticks++;
        // A 0.5 s timer run for 1 s completes once and then stops ticking, so the tick count
        // reflects about 0.5 s of frames, not the full second.
        timer.Start(0.5f, () => completed++);

        EngineLoop.RunSeconds(1f);

        Assert.Equal(1, completed);
        Assert.True(timer.IsEnded);
        Assert.False(timer.IsRunning);
        Assert.InRange(ticks, 25, 32);
    }

    [Fact]
    public void PauseHoldsTheCountAndResumeGoesOn()
    {
        var timer = new UnscaledTimer(0.5f, null);
        timer.Start();
        // Trace: 0.25 s counted, a paused second adds nothing, and 0.4 s more after Resume makes
        // 0.65 s, past the 0.5 s length.
        EngineLoop.RunSeconds(0.25f);
        timer.Pause();
        EngineLoop.RunSeconds(1f);
        Assert.False(timer.IsEnded);

        timer.Resume();
        EngineLoop.RunSeconds(0.4f);
        Assert.True(timer.IsEnded);
    }

    [Fact]
    public void UnscaledTimerCountsWhileTimeIsFrozen()
    {
        bool done = false;
        var timer = new UnscaledTimer(0.2f, () => done = true);
        // With Time.timeScale at 0, the 0.3 s of frames still count, past the 0.2 s length.
        Time.timeScale = 0f;
        timer.Start();
        EngineLoop.RunSeconds(0.3f);
        Assert.True(done);
    }

    [Fact]
    public void ResumingATimerThatWasNeverStartedOnlyWarns()
    {
        var timer = new Timer();
        // Resume and Complete on a timer that never started each log one warning, two in all, and
        // leave it not running.
        timer.Resume();
        timer.Complete();
        Assert.Equal(2, Logs.FindAll(l => l.StartsWith("Warning: Check your code")).Count);
        Assert.False(timer.IsRunning);
    }

    [Fact]
    public void ReleasedTimerIsTakenAgainAndItsOldCallbackDropped()
    {
        int fired = 0;
        // A released timer is the next one taken from the pool; the callback from before the
        // release must not fire, although 0.3 s passes its 0.1 s length.
        Timer first = CustomUpdater.Instance.TimerPool.Take();
        first.Start(0.1f, () => fired++);
        first.Release();
        Timer second = CustomUpdater.Instance.TimerPool.Take();

        EngineLoop.RunSeconds(0.3f);

        Assert.Same(first, second);
        Assert.Equal(0, fired);
    }
}

public class DelayManagerTests : EngineTest
{
    [Fact]
    public void CallbacksFireAfterTheAskedFramesOrSeconds()
    {
        var fired = new List<string>();
        DelayManager.Instance.ExecuteInNFrames(3, () => fired.Add($"frames@{Time.frameCount}"));
        // A count of 0 runs the callback inside the call, so "now" is already in the list before
        // any frame runs.
        DelayManager.Instance.ExecuteInNFrames(0, () => fired.Add("now"));
        DelayManager.Instance.ExecuteInTime(0.5f, () => fired.Add("scaled"));
        DelayManager.Instance.ExecuteInTimeUnscaled(0.5f, () => fired.Add("unscaled"));
        Assert.Equal(new[] { "now" }, fired);

        // The three-frame callback fires on frame 3, as its recorded frame count shows.
        EngineLoop.RunFrames(3);
        Assert.Equal(new[] { "now", "frames@3" }, fired);

        // With time frozen for 1 s only the unscaled 0.5 s delay fires; the scaled one follows
        // once the scale is back at 1.
        Time.timeScale = 0f;
        EngineLoop.RunSeconds(1f);
        Assert.Equal(new[] { "now", "frames@3", "unscaled" }, fired);

        Time.timeScale = 1f;
        EngineLoop.RunSeconds(1f);
        Assert.Contains("scaled", fired);
    }

    [Fact]
    public void StoppedExecuterNeverFiresAndNullIsAccepted()
    {
        bool fired = false;
        Coroutine handle = DelayManager.Instance.ExecuteInTime(0.1f, () => fired = true);
        // Stopping by the returned handle cancels the callback, and stopping null must not throw.
        DelayManager.Instance.StopExecuter(handle);
        DelayManager.Instance.StopExecuter(null);
        EngineLoop.RunSeconds(0.5f);
        Assert.False(fired);
    }

    [Fact]
    public void EndOfFrameAndRoutinesRunThroughTheHost()
    {
        var order = new List<string>();
        // End of frame comes first, then the 0.1 s wait, then the custom routine, which waits
        // until "routine" is in the list.
        DelayManager.Instance.ExecuteInEndOfFrame(() => order.Add("end"));
        DelayManager.Instance.ExecuteRoutine(new WaitForSeconds(0.1f), () => order.Add("routine"));
        DelayManager.Instance.ExecuteCustomRoutine(new WaitUntil(() => order.Contains("routine")), () => order.Add("custom"));
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal(new[] { "end", "routine", "custom" }, order);
    }
}
