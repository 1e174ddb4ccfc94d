/*
 * Checks the level's UI pieces one at a time, each built from a placeholder prefab or a bare
 * object, given serialized settings from JSON and then shown or run for a frame. The cases are the
 * level number text, tutorial hints, the location progress strip and markers for world objects
 * behind the camera. Private serialized fields are set through JSON overwrite and read back or set
 * through reflection.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUiTests : EngineTest
{
    /// <summary>
    /// Instantiates the placeholder prefab named after T, then overwrites its serialized fields,
    /// private ones included, from the given JSON.
    /// </summary>
    private static T Make<T>(string json) where T : Component
    {
        T component = Object.Instantiate(Placeholders.Prefab(typeof(T).Name, typeof(T))).GetComponent<T>();
        JsonUtility.FromJsonOverwrite(json, component);
        return component;
    }

    /// <summary>
    /// Searches inactive children too, so text under a hidden child is still found.
    /// </summary>
    private static Text TextOf(Component component) => component.GetComponentInChildren<Text>(true);

    [Fact]
    public void LevelNumberShowsTheSavedLevelWithItsOffsetOrInItsFormat()
    {
        // With 4 completed levels and an offset of 1, Show is expected to write "5"; SetNumber(7)
        // through "Level {0}" gives "Level 7".
        StatisticsManager.Instance.CompletedLevelsCount = 4;
        var plain = Make<UiLevelNumber>("{\"_offset\": 1}");
        plain.Show();
        var formatted = Make<UiLevelNumber>("{\"_shouldUseCustomFormat\": true, \"_customFormat\": \"Level {0}\"}");
        formatted.SetNumber(7);

        Assert.Equal("5", TextOf(plain).text);
        Assert.Equal("Level 7", TextOf(formatted).text);
    }

    [Fact]
    public void TutorialHintShowsOnlyTheHintsOfTheLevelsTutorialType()
    {
        // Two hint entries are set up; after initializing with the "Pressing" type only
        // Hints/Press is active and Hints/Lock stays off.
        var hint = Make<CommonLevelTutorualUiComponent>("{\"_levelTutorialInfos\": [{\"Type\": \"Pressing\", \"Tutorial\": \"Hints/Press\"}, {\"Type\": \"OpenSimpleLock\", \"Tutorial\": \"Hints/Lock\"}]}");
        hint.Initialize(new CommonLevelTutorialShowInfo { TutorialType = "Pressing" });
        hint.Show();

        Assert.True(Resources.Load<GameObject>("Hints/Press").activeSelf);
        Assert.False(Resources.Load<GameObject>("Hints/Lock").activeSelf);
    }

    /// <summary>
    /// Reads a private instance field by name through reflection and casts it to T.
    /// </summary>
    private static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);

    [Fact]
    public void EachShowOfTheGameScreenShowsTheStripOfTheCurrentLocationAndLevel()
    {
        ScreensManager screens = StartGame();
        SkinTests.Store();
        // Each call clicks the start button, which shows the game screen again, then returns the
        // main image colors of its progress elements in order.
        Color[] Strip()
        {
            Assert.True(UnityEngine.EventSystems.EventSystem.Click(GameObject.Find("startButton")));
            return screens.GetCurrentScreen<GameScreen>().GetComponentsInChildren<CommonLocationProgressUiElement>().Select(e => Field<Image>(e, "_mainImage").color).ToArray();
        }
        Color current = Color.white, locked = new Color(0.5f, 0.5f, 0.5f, 1), done = new Color(0.3f, 0.8f, 0.3f, 1);
        // On the first show the second level of the location is drawn as locked.
        Assert.Equal(locked, Strip()[1]);
        // The player reaching the finish wins the level; next on the win screen leads on to the
        // next level.
        PhysicsEvents.Enter(GameObject.Find("Finish").GetComponent<Collider>(), GameObject.FindWithTag("Player").GetComponent<Collider>());
        EngineLoop.RunSeconds(1);
        Assert.True(ScreensPopupsTests.Tap(screens.GetCurrentScreen<FinishWinScreen>(), "nextButton"));
        EngineLoop.RunSeconds(1);
        // On the next show the strip has two entries: the finished level and the current one.
        Assert.Equal(new[] { done, current }, Strip());
    }

    /// <summary>
    /// A concrete subclass so the generic base can be added as a component.
    /// </summary>
    private class Marker : WorldObjectConnectorUiElementBase<WorldObjectConnectorTransformTarget> { }

    [Fact]
    public void ATargetBehindTheCameraGetsAnEdgeMarkerWhereAllowedAndNoneElsewhere()
    {
        StartGame();
        Transform camera = Camera.main.transform;
        var target = new GameObject("Target").AddComponent<WorldObjectConnectorTransformTarget>();
        // The target is 10 units straight behind the camera, so it cannot be on screen.
        target.transform.position = camera.position - camera.forward * 10f;
        // Builds a marker with its private fields set, the switchers included, and ties it to the
        // target; the switchers are returned so the test can read them.
        GameObjectsSwitcher[] Make(bool canBeOffscreen)
        {
            var marker = new GameObject("Marker").AddComponent<Marker>();
            var switchers = new[] { new GameObjectsSwitcher(), new GameObjectsSwitcher() };
            Set(marker, "_canBeOffscreen", canBeOffscreen);
            Set(marker, "_arrowPoint", new GameObject("Arrow").transform);
            Set(marker, "_activitySwitcher", switchers[0]);
            Set(marker, "_offscreenSwicher", switchers[1]);
            marker.Initialize(target);
            return switchers;
        }
        GameObjectsSwitcher[] edge = Make(true), plain = Make(false);
        // One frame lets both markers update for the target's position.
        EngineLoop.RunFrame();

        // The edge marker shows with its off-screen look; the other hides.
        Assert.Equal((true, true, false), (edge[0].IsActive, edge[1].IsActive, plain[0].IsActive));
    }
}
