/*
 * Exercises the game's service singletons (haptics, sound, localization, safe area, the frame
 * counter and the marketing tools) in the test engine, moving time with EngineLoop and checking
 * the state each service leaves. The tests lean on EngineTest's shared pieces: DataPath for
 * writing temporary resource JSON, Logs for captured messages and TestEnded for undoing changes to
 * shared instances. Tests that change Resources.RootPath or the static Screen and Application
 * values put them back themselves, so later tests start from the same values. The last class runs
 * Program.Run on a scripted input and reads the captured console text.
 */
using System.Collections.Generic;
using System.IO;
using Marketing;
using MonetizationFramework.Localization;
using MonetizationFramework.SoundManager;
using TapticPlugin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HapticsTests : EngineTest
{
    [Fact]
    public void ImpactVibratesWhileTheSavedSettingAllowsAndALoopRepeatsUntilStopped()
    {
        new GameObject("Game").AddComponent<GameManager>();
        TapticManager taptic = TapticManager.Instance;

        // The vibration counter is cumulative across the test, so each later assertion counts this
        // first impact too.
        taptic.Impact(ImpactFeedback.Medium);
        Assert.Equal(1, Handheld.VibrateCount);

        // Over 2.2 seconds the heavy loop adds two vibrations (1 + 2 = 3), and the 2 seconds after
        // StopImpactLoop add none, which shows the loop really ends.
        var loop = new LoopImpactInfo { feedback = ImpactFeedback.Heavy, loopDelay = 0.5f, hapticDelay = 0.5f };
        taptic.StartImpactLoop(loop);
        EngineLoop.RunSeconds(2.2f);
        taptic.StopImpactLoop(loop);
        EngineLoop.RunSeconds(2f);
        Assert.Equal(3, Handheld.VibrateCount);

        // Turning haptics off stores 0 under the "Taptic" key, and the Light impact that follows
        // leaves the count at 3.
        taptic.SwitchTapticAvailability();
        taptic.Impact(ImpactFeedback.Light);
        Assert.Equal(0, PlayerPrefs.GetInt("Taptic"));
        Assert.Equal(3, Handheld.VibrateCount);
    }

    [Fact]
    public void DemoButtonShowsTheNameOfItsFeedback()
    {
        // Create is expected to write the button's feedback name into its child Text, which is
        // "Light" for this prefab.
        var demo = Object.Instantiate(Resources.Load<DemoTapticCallButton>("Prefabs/DemoTapticCallButton"));
        demo.Create();
        Assert.Equal("Light", demo.GetComponentInChildren<Text>().text);
    }
}

public class SoundTests : EngineTest
{
    [Fact]
    public void MusicFadesInAndEffectsPlayOnTheirOwnUnitsFollowingTheSavedSettings()
    {
        SoundManager sound = SoundManager.Instance;
        // Music an earlier test started (the shop's menu music) ends on the first frame, as a blank clip does.
        EngineLoop.RunFrame();

        AudioSourceUnit music = sound.PlayMainAudio("Music");
        // A 100-second clip keeps the music from ending during the test; TestEnded sets it back to
        // 0 so the music ends as a blank clip for later tests.
        music.AudioSource.clip.length = 100f;
        TestEnded += () => music.AudioSource.clip.length = 0f;
        // The volume is about half after 0.5 s (0.4 to 0.6) and full by 1.5 s, so the music fades
        // in rather than starting loud.
        EngineLoop.RunSeconds(0.5f);
        Assert.InRange(music.AudioSource.volume, 0.4f, 0.6f);
        EngineLoop.RunSeconds(1f);
        Assert.Equal(1f, music.AudioSource.volume);

        // Effects get their own unit, separate from the music's, and a second request for the same
        // effect straight away is refused with null.
        AudioSourceUnit click = sound.PlaySfx("Click");
        Assert.True(click.IsPlaying);
        Assert.NotSame(music, click);
        Assert.Null(sound.PlaySfx("Click"));

        // The tracks volume reaches the playing music at once, and switching tracks off drops it
        // to 0 and clears IsAudioEnabled.
        sound.SetTracksVolume(0.4f);
        Assert.Equal(0.4f, music.AudioSource.volume);
        sound.SwitchTracksAvailability();
        Assert.Equal(0f, music.AudioSource.volume);
        Assert.False(sound.IsAudioEnabled);

        sound.PauseAll();
        Assert.False(music.IsPlaying);
        sound.ResumeAll();
        Assert.True(music.IsPlaying);

        // With effects switched off, a new effect is still started and returned, only at volume 0.
        sound.SwitchSfxAvailability();
        EngineLoop.RunSeconds(0.1f);
        Assert.Equal(0f, sound.PlaySfx("Sfx").AudioSource.volume);

        // An empty name returns null yet still stops the current music within 0.5 s, while an
        // unknown effect name throws KeyNotFoundException.
        Assert.Null(sound.PlayMainAudio(""));
        EngineLoop.RunSeconds(0.5f);
        Assert.False(music.IsPlaying);
        Assert.Throws<KeyNotFoundException>(() => sound.PlaySfx("Missing"));
    }

    [Fact]
    public void DistanceSourceSetsItsVolumeFromTheCurveOverTheCameraDistance()
    {
        // The probe gives the Sfx clip a length of 100 and is then stopped, so the unit
        // FindUnitPlaying returns later is not the probe.
        AudioSourceUnit probe = SoundManager.Instance.PlaySfx("Sfx");
        probe.AudioSource.clip.length = 100f;
        SoundManager.Instance.StopSfx(probe, false);
        EngineLoop.RunSeconds(0.1f);
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        string root = Resources.RootPath;
        Resources.RootPath = Path.Combine(DataPath, "Resources");
        Directory.CreateDirectory(Resources.RootPath);
        // The volume curve falls from 1 at distance 0 to 0 at distance 10, and the source loops.
        File.WriteAllText(Path.Combine(Resources.RootPath, "Source.json"),
            "{\"_loop\": true, \"_volumeCurve\": {\"m_Curve\": [{\"time\": 0, \"value\": 1}, {\"time\": 10, \"value\": 0}]}}");
        try
        {
            var source = Object.Instantiate(Resources.Load<Sound3dSfxSource>("Source"));
            // With the camera at the origin and the source at x = 5, the distance is 5, so the
            // curve gives about 0.5.
            source.transform.position = new Vector3(5f, 0f, 0f);
            EngineLoop.RunFrames(2);
            AudioSourceUnit unit = FindUnitPlaying("Sfx");
            Assert.InRange(unit.AudioSource.volume, 0.45f, 0.55f);

            // Moving the camera onto the source makes the distance 0, where the curve value is 1.
            camera.transform.position = new Vector3(5f, 0f, 0f);
            EngineLoop.RunFrames(1);
            Assert.Equal(1f, unit.AudioSource.volume);

            source.Stop();
            Assert.False(unit.IsPlaying);
        }
        finally
        {
            // Restoring the root in finally keeps later Resources.Load calls reading the real
            // assets even when an assertion fails.
            Resources.RootPath = root;
        }
    }

    /// <summary>
    /// Returns the first playing unit whose name matches, or null when none is playing.
    /// </summary>
    private static AudioSourceUnit FindUnitPlaying(string clip) =>
        System.Array.Find(Object.FindObjectsOfType<AudioSourceUnit>(), u => u.IsPlaying && u.Name == clip);
}

public class LocalizationTests : EngineTest
{
    /// <summary>
    /// Destroying the old manager's object makes the instance returned after the new GameManager
    /// one that started under the given language.
    /// </summary>
    private static LocalizationManager StartWithLanguage(SystemLanguage language)
    {
        if (LocalizationManager.I != null)
            Object.DestroyImmediate(LocalizationManager.I.gameObject);
        Application.systemLanguage = language;
        new GameObject("Game").AddComponent<GameManager>();
        return LocalizationManager.I;
    }

    [Fact]
    public void TextShowsTheTranslationOfTheSystemLanguageFormattedWithItsValues()
    {
        StartWithLanguage(SystemLanguage.Russian);
        string root = Resources.RootPath;
        Resources.RootPath = Path.Combine(DataPath, "Resources");
        Directory.CreateDirectory(Resources.RootPath);
        File.WriteAllText(Path.Combine(Resources.RootPath, "LevelText.json"), "{\"localizationKey\": \"level\"}");
        var text = Object.Instantiate(Resources.Load<LocalizedText>("LevelText"));
        // The root is put back right after loading, because only this one prefab comes from the
        // temporary folder.
        Resources.RootPath = root;
        // The value 3 is formatted into the Russian text for the "level" key.
        text.AddValues(3);
        Assert.Equal("Уровень 3", text.transform.Find("text").GetComponent<Text>().text);
        // Sets English back so later tests start with that language.
        Application.systemLanguage = SystemLanguage.English;
    }

    [Fact]
    public void OtherLanguagesFallBackToEnglishAndAMissingKeyShowsTheKey()
    {
        LocalizationManager manager = StartWithLanguage(SystemLanguage.German);
        // German has no text of its own here, so the English text is used and upper-cased by
        // CaseType.Upper.
        Assert.Equal("PLAY", manager.GetString("play", CaseType.Upper));
        // A missing key comes back unchanged and logs an error that names it.
        Assert.Equal("nothing", manager.GetString("nothing"));
        Assert.Contains("Error: Localization was not found: 'nothing'", Logs);
        Application.systemLanguage = SystemLanguage.English;
    }
}

public class SafeAreaTests : EngineTest
{
    [Fact]
    public void PanelIsFittedToTheSafeAreaAndMovedFirst()
    {
        Screen.width = 1000;
        Screen.height = 2000;
        // The safe area runs from y = 100 to 1900 of 2000, so the anchors should be 100 / 2000 =
        // 0.05 and 1900 / 2000 = 0.95.
        Screen.safeArea = new Rect(0, 100, 1000, 1800);
        var parent = new GameObject("Canvas", typeof(RectTransform));
        // The "Other" sibling puts the panel at index 1, so index 0 afterwards shows the
        // controller moved it first.
        new GameObject("Other", typeof(RectTransform)).transform.SetParent(parent.transform);
        var panel = new GameObject("Panel", typeof(RectTransform));
        panel.transform.SetParent(parent.transform);
        var rect = (RectTransform)panel.transform;

        panel.AddComponent<SafeAreaController>();
        Near(new Vector2(0f, 0.05f), rect.anchorMin);
        Near(new Vector2(1f, 0.95f), rect.anchorMax);
        Assert.Equal(0, rect.GetSiblingIndex());

        // OnlyFit keeps the full-screen anchors and insets by pixel offsets instead: 100 at the
        // bottom and -100 at the top.
        SafeAreaManager.Instance.HandleArea(rect, SafeAreaType.OnlyFit);
        Near(Vector2.zero, rect.anchorMin);
        Near(new Vector2(0f, 100f), rect.offsetMin);
        Near(new Vector2(0f, -100f), rect.offsetMax);
        // Resets the static screen to 1080 x 1920 with a full safe area, so later tests don't see
        // this test's values.
        Screen.safeArea = new Rect(0, 0, 1080, 1920);
        Screen.width = 1080;
        Screen.height = 1920;
    }

    /// <summary>
    /// Vector2 values are compared within 1e-3, since the anchors come from float division.
    /// </summary>
    private static void Near(Vector2 expected, Vector2 actual) => Assert.True(Vector2.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");
}

public class FpsCounterTests : EngineTest
{
    [Fact]
    public void CounterShowsTheSmoothedFrameRate()
    {
        var counter = Object.Instantiate(Resources.Load<FPSCounter>("Prefabs/FPSCounter"));
        EngineLoop.RunSeconds(3f);
        // After 3 seconds of steady frames, the shown value is expected to match the current
        // frame's rate, rounded.
        Assert.Equal(Mathf.RoundToInt(1f / Time.unscaledDeltaTime) + " FPS", counter.GetComponentInChildren<Text>().text);
    }
}

public class MarketingTests : EngineTest
{
    /// <summary>
    /// A minimal FloatField feature named "Speed", so the manager builds a text field row for it.
    /// </summary>
    private class SpeedElement : ElementBase<float>
    {
        public SpeedElement(System.Action<float> apply) : base("Speed", apply) { }
        public override FeatureType FeatureType => FeatureType.FloatField;
    }

    [Fact]
    public void MenuButtonOpensTheSettingsAndARowPassesItsTypedValueOnApply()
    {
        MarketingManager manager = MarketingManager.Instance;
        Canvas settings = manager.GetComponentInChildren<MarketingSettingsElement>().GetComponentInChildren<Canvas>();
        Assert.False(settings.enabled);

        float applied = 0f;
        var element = new SpeedElement(value => applied = value);
        manager.AddElement(element);
        var row = (FieldUiElement)element.UiElementBase;
        // The row's text "2.5" is parsed as a float and handed to the apply callback when the
        // apply button is clicked.
        row.Value = "2.5";
        EventSystem.Click(row.transform.Find("applyButton").gameObject);
        Assert.Equal(2.5f, applied);
        Assert.Equal("Speed", row.transform.Find("label").GetComponent<Text>().text);

        MarketingMenuElement menu = manager.MarketingMenuElement;
        // A drag moves the menu's rectTransform child by the summed delta, here (30, 40).
        menu.OnBeginDrag(new PointerEventData());
        menu.OnDrag(new PointerEventData { delta = new Vector2(30f, 40f) });
        menu.OnEndDrag(new PointerEventData());
        Assert.Equal(new Vector2(30f, 40f), ((RectTransform)menu.transform.Find("rectTransform")).anchoredPosition);

        // Clicking the menu button enables the settings canvas and hides the menu by setting its
        // alpha to 0.
        EventSystem.Click(menu.GetComponentInChildren<Button>().gameObject);
        Assert.True(settings.enabled);
        Assert.Equal(0f, menu.GetComponentInChildren<CanvasGroup>().alpha);
    }
}

public class MarketingBuilderTests : EngineTest
{
    [Fact]
    public void TheHostsMarketingSceneEntersItsLevelWithItsGameScreenInTheGameSceneBuiltAgain()
    {
        var output = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        // The script waits, lists the buttons, waits again and lists them again, with "Level3"
        // given as the level to enter.
        try { Program.Run(new StringReader("wait 0.5\nlist\nwait 1\nlist\n"), DataPath, null, "Level3"); }
        finally { System.Console.SetOut(console); }

        // Neither the menu nor its daily reward popup shows, before the builder loads the scene or over the level's game screen.
        Assert.DoesNotContain("button: startButton", output.ToString());
        Assert.DoesNotContain("button: claimButton", output.ToString());
        Assert.True(ScreensManager.Instance.GetScreen<GameScreen>().IsActive);
        // Entering the level is expected to log a level_start analytics event for Level3.
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: level_start (level_name: Level3"));
        Assert.False(GameManager.ShowHome);
    }
}
