/*
 * Drives the game's saving, session, statistics, time scale, pooling, effect, event, lock, remote
 * settings, asset link and helper code through EngineLoop's simulated frames and checks what each
 * leaves behind: files under DataPath, PlayerPrefs keys, object activity and returned values.
 * Tests that wait on time call EngineLoop.RunSeconds or RunFrame between an action and its
 * asserts, and several flip Time.timeScale to 0 to tell scaled timing from unscaled timing.
 * Private fields and methods are set or called through reflection wherever the code only fills
 * them from the inspector or on activation. Several asserts read back defaults, so each test
 * expects a save with none of its keys written yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : EngineTest
{
    /// <summary>
    /// A list, a dictionary and a DateTime are mixed in so that the round trip covers collections
    /// and dates as well as a plain int.
    /// </summary>
    public class Progress { public int Level; public List<string> Names; public Dictionary<string, float> Scores; public DateTime Date; }

    /// <summary>
    /// One key in its own file; the default 5 in LoadData is the value the pause test expects to
    /// see before anything has been written.
    /// </summary>
    private class TestSaver : DataSaverBase<TestSaver>
    {
        public int Coins;
        public override void SaveData() => SaveSystem.SaveDataValue("Saver.es3", "coins", Coins);
        public override void LoadData() => Coins = SaveSystem.LoadDataValue("Saver.es3", "coins", 5);
    }

    [Fact]
    public void ValuesSavedThroughTheXmlWriterReadBackAndKeepTheFilesOtherKeys()
    {
        // The "a<b" name carries a markup character, so reading it back shows the text is escaped
        // in the file.
        var progress = new Progress { Level = 3, Names = new List<string> { "a<b", "c" }, Scores = new Dictionary<string, float> { ["x"] = 1.5f }, Date = new DateTime(2020, 5, 1) };
        SaveSystem.SaveDataValue("Data.es3", "progress", progress);
        // A second key goes into the same file after "progress"; loading "progress" afterwards
        // shows this write added to the file and did not replace it.
        SaveSystem.SaveDataValue("Data.es3", "coins", 12);
        SaveSystem.SaveData("flag", true);

        var loaded = SaveSystem.LoadDataValue<Progress>("Data.es3", "progress", null);
        Assert.Equal(3, loaded.Level);
        Assert.Equal(new[] { "a<b", "c" }, loaded.Names);
        Assert.Equal(1.5f, loaded.Scores["x"]);
        Assert.Equal(progress.Date, loaded.Date);
        Assert.Equal(12, SaveSystem.LoadDataValue("Data.es3", "coins", 0));
        Assert.True(SaveSystem.LoadData("flag", false));
        // A key the file never held returns the default passed in, here 7.
        Assert.Equal(7, SaveSystem.LoadDataValue("Data.es3", "missing", 7));
        // The raw file begins with the first key written, as a property element holding an object.
        Assert.StartsWith("<es3><property name=\"progress\"><object", File.ReadAllText(Path.Combine(DataPath, "Data.es3")));

        // With AES the key name must not show in the file text, and the value only reads back when
        // the same encryption type is passed to the load.
        SaveSystem.SaveDataValue("Secret.es3", "coins", 9, ES3.EncryptionType.AES);
        Assert.DoesNotContain("coins", File.ReadAllText(Path.Combine(DataPath, "Secret.es3")));
        Assert.Equal(9, SaveSystem.LoadDataValue("Secret.es3", "coins", 0, ES3.EncryptionType.AES));
    }

    [Fact]
    public void DataSaverLoadsOnStartAndSavesWhenTheAppPauses()
    {
        TestSaver saver = TestSaver.Instance;
        // Nothing has been saved yet, so the load falls back to the default 5.
        saver.LoadData();
        Assert.Equal(5, saver.Coins);
        saver.Coins = 40;
        // A pause call with false, the app coming back, must not save: the file still answers with
        // the default 5.
        EngineLoop.SendApplicationPause(false);
        Assert.Equal(5, SaveSystem.LoadDataValue("Saver.es3", "coins", 5));
        // A pause call with true writes the in-memory 40.
        EngineLoop.SendApplicationPause(true);
        // Coins is already 40 in memory, so this only shows that Initialize does not drop back to
        // the default 5 once 40 is saved.
        saver.Initialize();
        Assert.Equal(40, saver.Coins);
    }

    [Fact]
    public void SessionTimeIsAddedToTheSavedTotalOnPause()
    {
        SessionManager session = SessionManager.Instance;
        float before = session.IngameTimeSeconds;
        // Two seconds of frames; the 1.9 to 2.1 range leaves room for frame-sized steps.
        EngineLoop.RunSeconds(2f);
        EngineLoop.SendApplicationPause(true);
        Assert.InRange(PlayerPrefs.GetFloat("IngameTimeSeconds") - before, 1.9f, 2.1f);
        // Minutes are seconds divided by 60, compared to 4 decimals; for example 120 seconds gives
        // 2.
        Assert.Equal(session.IngameTimeSeconds / 60f, session.IngameTimeMinutes, 4);
    }

    [Fact]
    public void StatisticsAreSavedAndANameChangeIsAnnouncedOnce()
    {
        var stats = StatisticsManager.Instance;
        stats.CompletedLevelsCount = 4;
        stats.CompletedBonusLevelsCount = 2;
        stats.BloodEnabled = true;
        int changed = 0;
        Action onChanged = () => changed++;
        stats.OnPlayerNameChanged += onChanged;
        stats.PlayerName = "Ann";
        // Setting the same name a second time must not raise the event again, so the counter ends
        // at 1.
        stats.PlayerName = "Ann";
        stats.OnPlayerNameChanged -= onChanged;

        // The full count is the sum of both counts: 4 + 2 = 6.
        Assert.Equal(6, stats.FullCompletedLevelsCount);
        Assert.True(stats.BloodEnabled);
        Assert.Equal(1, changed);
        Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
    }

    [Fact]
    public void NameFieldShowsTheSavedNameAndSavesEachEdit()
    {
        StatisticsManager.Instance.PlayerName = "Bob";
        var go = new GameObject("Name");
        var field = go.AddComponent<InputField>();
        var saver = go.AddComponent<PlayerNameSaver>();
        // The input field is private and normally set in the inspector, so it is injected before
        // Show runs.
        typeof(PlayerNameSaver).GetField("_inputField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(saver, field);

        // Show puts the saved name into the field and from then on each edit is saved; after Hide
        // the edit to "Other" is no longer saved.
        saver.Show();
        Assert.Equal("Bob", field.text);
        field.text = "Bobby";
        Assert.Equal("Bobby", StatisticsManager.Instance.PlayerName);
        saver.Hide();
        field.text = "Other";
        Assert.Equal("Bobby", StatisticsManager.Instance.PlayerName);
    }
}

public class TimeScaleTests : EngineTest
{
    [Fact]
    public void TimeScaleTweensOnUnscaledTimeAndScalesThePhysicsStep()
    {
        float step = Time.fixedDeltaTime;
        bool done = false;
        // The tween drives the time scale to 0 over 0.5 s, which would stop any scaled clock, so
        // the callback firing within 1 s shows it runs on unscaled time.
        TimeManager.Instance.SetTimeScale(new TimeChangeInfo { TargetValue = 0f, Duration = 0.5f }, () => done = true);
        EngineLoop.RunSeconds(1f);
        Assert.True(done);
        Assert.Equal(0f, TimeManager.Instance.CurrentValue);

        TimeManager.Instance.SetTimeScaleImmediate(0.5f);
        // The physics step follows the scale: at 0.5 it becomes half of the step read at the
        // start.
        Assert.Equal(step * 0.5f, Time.fixedDeltaTime, 5);

        bool cancelled = false;
        // A one-second tween back to the default is started and then overridden at once by the
        // immediate call.
        TimeManager.Instance.SetDefault(1f, () => cancelled = true);
        TimeManager.Instance.SetDefaultImmediate();
        // After 1.5 s, longer than the tween, its callback has still not run, so the immediate
        // reset cancelled it; scale and physics step are back to their starting values.
        EngineLoop.RunSeconds(1.5f);
        Assert.False(cancelled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(step, Time.fixedDeltaTime, 5);
    }
}

public class PoolAndEffectTests : EngineTest
{
    /// <summary>
    /// Builds an inactive prefab with a child ParticleSystem listed in the container's private
    /// particle array, the shape the effect code spawns from.
    /// </summary>
    private static GameObject EffectPrefab(string name)
    {
        var prefab = new GameObject(name);
        var system = new GameObject("Sparks").AddComponent<ParticleSystem>();
        system.transform.SetParent(prefab.transform);
        var container = prefab.AddComponent<ParticleContainer>();
        typeof(ParticleContainer).GetField("_particles", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(container, new[] { system });
        prefab.SetActive(false);
        return prefab;
    }

    [Fact]
    public void PoolHandsEachCopyOutOnceAndReusesReturnedOnes()
    {
        var prefab = new GameObject("Crate");
        // The extension and the manager method take from the same pool; the first copy is still
        // out, so the second call must give a new object.
        GameObject first = prefab.GetFromPool();
        GameObject second = PoolManager.Instance.GetFromPool(prefab, new Vector3(1, 2, 3));
        Assert.NotSame(first, second);
        Assert.Equal(new Vector3(1, 2, 3), second.transform.position);

        // Returning deactivates the copy, and the next take hands back that same object, active
        // again.
        first.ReturnToPool();
        Assert.False(first.activeSelf);
        GameObject third = PoolManager.Instance.GetFromPool(prefab, Vector3.zero, Quaternion.identity, null);
        Assert.Same(first, third);
        Assert.True(third.activeSelf);

        // Prewarming with a count of 2 creates two copies as children of an object named after the
        // prefab plus " Pool".
        new PoolInitializeInfo { PoolObject = new GameObject("Barrel"), PoolInitializeCount = 2, InitializeWhenEmpty = true }.Initialize();
        Assert.Equal(2, GameObject.Find("Barrel Pool").transform.childCount);
    }

    [Fact]
    public void SpawnedEffectPlaysAtTheTransformAndGoesBackToThePoolAfterItsLifetime()
    {
        // IsUnscaled lets the 0.5 s lifetime run out while Time.timeScale is 0 below; 0.7 s of
        // frames passes it and the container goes back to the pool inactive.
        var info = new EffectSpawnInfo { ShouldAutoDestroy = true, IsUnscaled = true, LifeTime = 0.5f, PoolInitInfo = new PoolInitializeInfo { PoolObject = EffectPrefab("Hit") } };
        var target = new GameObject("Target");
        target.transform.position = new Vector3(5, 0, 0);

        SpawnedEffect effect = info.Spawn(target.transform);
        GameObject container = effect.ParticleContainer.gameObject;
        Assert.True(container.activeSelf);
        Assert.True(effect.Effect.isPlaying);
        Assert.Equal(new Vector3(5, 0, 0), container.transform.position);
        Time.timeScale = 0f;
        EngineLoop.RunSeconds(0.7f);
        Time.timeScale = 1f;
        Assert.False(container.activeSelf);
        // Stopped again (an alarm that ends): it is not listed twice in the pool.
        effect.DestroyEffect(true);

        // The spawn after the return reuses the returned container; a further spawn while that one
        // is out has to make another.
        SpawnedEffect again = info.Spawn(target.transform);
        Assert.Same(container, again.ParticleContainer.gameObject);
        Assert.NotSame(container, info.Spawn(target.transform).ParticleContainer.gameObject);
        // CancelDestroy keeps "again" alive past its lifetime, and with ShouldAutoDestroy false
        // "kept" is never returned; both are still active after 0.7 s.
        again.CancelDestroy();
        info.ShouldAutoDestroy = false;
        GameObject kept = info.Spawn(target.transform).ParticleContainer.gameObject;
        EngineLoop.RunSeconds(0.7f);
        Assert.True(kept.activeSelf);
        Assert.True(container.activeSelf);
        // DestroyPermanently still deactivates a copy whose auto return was cancelled.
        EffectsManager.DestroyPermanently(again);
        Assert.False(container.activeSelf);
    }

    [Fact]
    public void SpawnerSkipsASpawnWhileItsLastEffectLives()
    {
        var go = new GameObject("Spawner");
        // The object stays inactive while the private info is injected, so the spawner is only
        // activated once it has its settings.
        go.SetActive(false);
        var spawner = go.AddComponent<EffectSpawner>();
        var info = new EffectSpawnInfo { LifeTime = 1f, PoolInitInfo = new PoolInitializeInfo { PoolObject = EffectPrefab("Dust") } };
        typeof(EffectSpawner).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(spawner, info);
        go.SetActive(true);

        // The second spawn falls inside the 1 s lifetime of the first and returns null; the call
        // without the duration check and SpawnOnObject both still spawn.
        Assert.NotNull(spawner.Spawn(Vector3.one));
        Assert.Null(spawner.Spawn(Vector3.one));
        Assert.NotNull(spawner.SpawnEffectWithoutDurationCheck(Vector3.one));
        Assert.NotNull(spawner.SpawnOnObject(go));
    }
}

public class EventAndLockTests : EngineTest
{
    private class Handler : IEventHandler
    {
        public readonly List<object> Got = new List<object>();
        /// <summary>
        /// Only the first parameter of each event is recorded, enough to tell which send reached
        /// the handler.
        /// </summary>
        public void OnEvent(string eventKey, params object[] pars) => Got.Add(pars[0]);
    }

    [Fact]
    public void SubscribedHandlersGetEventsAndOnceOnlyOnesOnlyTheFirst()
    {
        var always = new Handler();
        var once = new Handler();
        EventsManager.Instance.Subscribe("door", always);
        EventsManager.Instance.Subscribe("door", once, true);
        // Trace: send 1 reaches both handlers, after which the once-only one is dropped; send 2
        // reaches only "always"; send 3 comes after its unsubscribe; "nobody" has no subscribers
        // and must pass without error.
        EventsManager.Instance.Send("door", 1);
        EventsManager.Instance.Send("door", 2);
        EventsManager.Instance.Unsubscribe("door", always);
        EventsManager.Instance.Send("door", 3);
        EventsManager.Instance.Send("nobody", 4);

        Assert.Equal(new object[] { 1, 2 }, always.Got);
        Assert.Equal(new object[] { 1 }, once.Got);
    }

    [Fact]
    public void SameKeyIsLockedForItsLockTime()
    {
        int runs = 0;
        var info = new MulticallInfo { Key = "coin", LockTime = 0.5f };
        // Trace of runs: the first "coin" play makes 1, the second is blocked by the 0.5 s lock,
        // the "other" key makes 2.
        info.TryPlay(() => runs++);
        info.TryPlay(() => runs++);
        new MulticallInfo { Key = "other" }.TryPlay(() => runs++);
        Assert.Equal(2, runs);

        // 0.6 s passes the 0.5 s lock, so the key plays again: the added callback gives 10 and the
        // action 1, making 13.
        EngineLoop.RunSeconds(0.6f);
        info.AddCallback(() => runs += 10);
        Multicall.ActionWithCallback(info, null, () => runs++);
        Assert.Equal(13, runs);
        // An info with no key set still plays: 14.
        new MulticallInfo().TryPlay(() => runs++);
        // An empty key, an unset inspector string, locks only its own info.
        new MulticallInfo { Key = "", LockTime = 1 }.TryPlay(() => runs++);
        new MulticallInfo { Key = "" }.TryPlay(() => runs++);
        // Both empty-key plays ran, 15 and 16.
        Assert.Equal(16, runs);
    }
}

public class RemoteAndLinkTests : EngineTest
{
    public class Limits { public int MaxLives; }
    private class LimitsSettings : RemoteSettingsBase<Limits> { }
    private class WeightedReward : RewardSO
    {
        public float Weight;
        public override bool CanCollect => true;
        public override float RewardWeight => Weight;
        public override string RewardType => "";
        public override Sprite Sprite => null;
        public override string Text => "";
        public override void Collect() { }
    }

    /// <summary>
    /// Sets a private field declared on the direct base class of T, because the settings types keep
    /// their fields there.
    /// </summary>
    private static T Make<T>(string field, object value) where T : ScriptableObject
    {
        var so = ScriptableObject.CreateInstance<T>();
        typeof(T).BaseType.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(so, value);
        return so;
    }

    /// <summary>
    /// Pumps frames with a 1 ms sleep until the condition holds or 5 s of wall time pass; it
    /// returns silently on timeout, so the asserts that follow report the failure.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 5) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
    }

    [Fact]
    public void RemoteSettingIsDownloadedOnceAndEmptyRepliesGiveTheDefault()
    {
        Directory.CreateDirectory(DataPath);
        string file = Path.Combine(DataPath, "limits.json");
        File.WriteAllText(file, "{\"MaxLives\": 5}");
        // The setting's private uri points at a local JSON file through a file URI.
        var settings = Make<LimitsSettings>("uri", new Uri(file).AbsoluteUri);
        var got = new List<int>();
        // Both requests are made before the first download finishes; each callback gets 5.
        RemoteUtils.GetRemoteInfo(settings, x => got.Add(x.MaxLives));
        RemoteUtils.GetRemoteInfo(settings, x => got.Add(x.MaxLives));
        RunUntil(() => got.Count == 2);
        File.WriteAllText(file, "{\"MaxLives\": 9}");
        // The file now says 9, yet this third request is answered with 5 and without pumping
        // frames, so the first reply is kept and reused.
        RemoteUtils.GetRemoteInfo(settings, x => got.Add(x.MaxLives));
        Assert.Equal(new[] { 5, 5, 5 }, got);

        string empty = Path.Combine(DataPath, "empty.json");
        File.WriteAllText(empty, "");
        var fallback = Make<LimitsSettings>("uri", new Uri(empty).AbsoluteUri);
        typeof(RemoteSettingsBase<Limits>).GetField("defaultValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fallback, new Limits { MaxLives = 3 });
        // An empty reply falls back to the private defaultValue, 3, which becomes the fourth
        // entry.
        RemoteUtils.GetRemoteInfo(fallback, x => got.Add(x.MaxLives));
        RunUntil(() => got.Count == 4);
        Assert.Equal(3, got[3]);
    }

    [Fact]
    public void BestAndWorstRewardsAreTheOnesThatPassOrderedByChance()
    {
        // Weights 1, 0 and 3: BestReward(5) returns only the two non-zero ones, highest chance
        // first, even though 5 were asked for, and WorstReward returns only the weight-1 reward.
        var rewards = new List<RewardSO> { new WeightedReward { Weight = 1f }, new WeightedReward { Weight = 0f }, new WeightedReward { Weight = 3f } };
        Assert.Equal(new[] { 3f, 1f }, rewards.BestReward(5).ConvertAll(x => x.Chance()));
        Assert.Equal(new[] { 1f }, rewards.WorstReward().ConvertAll(x => x.Chance()));
    }
}

public class AssetLinkTests : EngineTest
{
    public class Palette : ScriptableObject { public int Colors; }

    [Fact]
    public void LinkLoadsItsAssetFromResourcesThroughTheGuidMap()
    {
        string root = Resources.RootPath;
        // Resources are read from a folder under this test's data path; the old root comes back in
        // the finally block.
        Resources.RootPath = Path.Combine(DataPath, "Resources");
        Directory.CreateDirectory(Path.Combine(Resources.RootPath, "Art"));
        // Each map line is a 32-character guid followed directly by the asset path, one entry per
        // line.
        File.WriteAllText(Path.Combine(Resources.RootPath, "GuidMap.json"), "0123456789abcdef0123456789abcdefAssets/Resources/Art/Palette.asset\nshort\n");
        File.WriteAllText(Path.Combine(Resources.RootPath, "Art", "Palette.json"), "{\"Colors\": 4}");
        try
        {
            // The private static RuntimeInitialize rereads the map from the current root.
            typeof(GuidMapper).GetMethod("RuntimeInitialize", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // Also names the asset before it reaches the constructor; the link's guid then matches
            // the map entry whose path ends in Palette.asset.
            var link = new AssetLink(ScriptableObject.CreateInstance<Palette>().Also(p => p.name = "Palette"));
            Assert.Equal("0123456789abcdef0123456789abcdef", link.Guid);
            Assert.False(link.IsLoaded);
            // Nothing is loaded until GetAsset, which reads Art/Palette.json under the root and
            // gives Colors 4.
            Assert.Equal(4, ((Palette)link.GetAsset()).Colors);
            Assert.Equal("Palette", link.AssetName);
            Palette copy = null;
            // The callback has run before the next line, and it receives a separate instance, not
            // the loaded asset itself.
            link.GetInstanceAsync(x => copy = (Palette)x);
            Assert.Equal(4, copy.Colors);
            Assert.NotSame(copy, link.GetAsset());
            link.Release();
            Assert.False(link.IsLoaded);
            // A guid the map does not hold gives null.
            Assert.Null(GuidMapper.GuidToAssetPath("nothing"));
        }
        finally
        {
            Resources.RootPath = root;
            EngineLoop.Reset(); // drops the cached map of the test's folder
            // The map is rebuilt from the restored root so later tests do not see this test's
            // entries.
            typeof(GuidMapper).GetMethod("RuntimeInitialize", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }
    }
}

public static class TestExtensions
{
    /// <summary>
    /// Runs the action on the value and returns the same value, so a setup step can sit inside an
    /// expression.
    /// </summary>
    public static T Also<T>(this T value, Action<T> action) { action(value); return value; }
}

public class HelperTests : EngineTest
{
    [Fact]
    public void CurvesRangesAndRounding()
    {
        // With three points t is 0, 0.5 and 1; at 0.5 the quadratic gives 0.25*(0,0,0) +
        // 0.5*(1,2,0) + 0.25*(2,0,0) = (1,1,0), and the last point is the end point.
        Vector3[] points = BezierUtils.GetBezierPoints(Vector3.zero, new Vector3(1, 2, 0), new Vector3(2, 0, 0), 3);
        Assert.Equal(new Vector3(2, 0, 0), points[2]);
        Assert.Equal(new Vector3(1, 1, 0), points[1]);
        Assert.Equal(0.5f, Quaternion.identity.SetX(0.5f).x);
        // RoundUp gives 3 for 2.2, RoundDown gives 2 for 2.8, and the default rounds 2.5001 to 3.
        Assert.Equal(3, 2.2f.RoundToInt(ValueRoundType.RoundUp));
        Assert.Equal(2, 2.8f.RoundToInt(ValueRoundType.RoundDown));
        Assert.Equal(3, 2.5001f.RoundToInt());
        // Difference is Max minus Min: 120 - 30 = 90.
        Assert.Equal(90f, new MinMaxFloat { Min = 30, Max = 120 }.Difference);
        var ints = new GameObject("Range").AddComponent<MinMaxInt>();
        ints.Min = 2; ints.Max = 5;
        // Ratio 0.5 between 2 and 5 gives 3.5, rounded up to 4.
        Assert.Equal(4, ints.ValueByRatio(0.5f, ValueRoundType.RoundUp));
        bool sawTrue = false, sawFalse = false;
        // Fifty draws make it all but certain to see both values.
        for (int i = 0; i < 50; i++) { if (RandomUtils.RandomBool()) sawTrue = true; else sawFalse = true; }
        Assert.True(sawTrue && sawFalse);
    }

    [Fact]
    public void StringsPathsChildrenAndPairs()
    {
        Assert.Equal("main_menu_screen", "MainMenuScreen".ToSnakeCase());
        Assert.Equal("Prefabs/Screens/Menu", "Prefabs/Screens/Menu.prefab".RemovePathExtension());
        // Only a dot in the last path segment starts an extension; the dot in the "v1.2" folder is
        // left as it is.
        Assert.Equal("Assets/v1.2/Menu", "Assets/v1.2/Menu".RemovePathExtension());
        var root = new GameObject("Root");
        var child = new GameObject("Arm");
        child.transform.SetParent(root.transform);
        var hand = new GameObject("LeftHand(Clone)");
        hand.transform.SetParent(child.transform);
        // FindDeepChild matches the exact name two levels down, FindChildRecursively also finds
        // "Hand" inside "LeftHand(Clone)", and OriginalName drops the "(Clone)" suffix.
        Assert.Same(hand.transform, root.transform.FindDeepChild("LeftHand(Clone)"));
        Assert.Same(hand.transform, root.transform.FindChildRecursively("Hand"));
        Assert.Null(root.transform.FindDeepChild("Leg"));
        Assert.Equal("LeftHand", hand.OriginalName());
        // Pair can be indexed like a two-item array: Length is 2, index 1 is the second value, and
        // ToString prints both in parentheses.
        var pair = new Pair<string, int>("a", 1);
        Assert.Equal(2, pair.Length);
        Assert.Equal(1, pair[1]);
        Assert.Equal("(a, 1)", pair.ToString());
    }

    [Fact]
    public void FogIsAppliedAtOnceOrOverTime()
    {
        var fog = new FogConfiguration { IsFog = true, Color = Color.red, Mode = FogMode.Linear, Start = 10, End = 50, Density = 0.1f };
        // Apply with no duration sets RenderSettings at once and records the configuration as
        // current.
        fog.Apply();
        Assert.True(RenderSettings.fog);
        Assert.Equal(50f, RendererUtils.CurrentFogConfiguration.End);

        // A one-second tween from the previous end of 50 to 100: half way it lies between 60 and
        // 90, and after 1.1 s it sits exactly at 100.
        new FogConfiguration { IsFog = true, Mode = FogMode.Linear, Start = 0, End = 100 }.Apply(1f);
        EngineLoop.RunSeconds(0.5f);
        Assert.InRange(RenderSettings.fogEndDistance, 60f, 90f);
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(100f, RenderSettings.fogEndDistance);
    }

    [Fact]
    public void EffectReplayEmitsItsBurstsAndFinishParticlesSwitch()
    {
        var go = new GameObject("Fx");
        var system = go.AddComponent<ParticleSystem>();
        system.emission.SetBursts(new[] { new ParticleSystem.Burst(0f, 4f) });
        var effect = go.AddComponent<Effect>();
        // The private ReloadParticleSystems is invoked so the effect picks up the system added
        // just before it; Replay then emits the single burst of 4 particles at time 0.
        typeof(Effect).GetMethod("ReloadParticleSystems", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(effect, null);
        effect.Replay();
        Assert.Equal(4, system.particleCount);

        var finish = new GameObject("Finish");
        // The object stays inactive while its private particle field is set, so the component
        // activates with the system already assigned and is then reached through
        // CompleteParticles.Instance.
        finish.SetActive(false);
        var complete = finish.AddComponent<CompleteParticles>();
        typeof(CompleteParticles).GetField("particle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(complete, system);
        finish.SetActive(true);
        CompleteParticles.Instance.SetActiveParticles(true);
        Assert.True(system.isEmitting);
        CompleteParticles.Instance.SetActiveParticles(false);
        Assert.False(system.isEmitting);
    }
}
