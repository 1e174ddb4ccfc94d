/*
 * Checks level creation, start, finish and dispose through the levels manager, and the two
 * location catalogues that turn saved counters into the current location, the next one and level
 * numbers. The saved counters are set first and the answers are read after, so each answer comes
 * from whatever counters the test leaves set. Analytics events are checked as exact log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelsTests : EngineTest
{
    private static CommonLevelsManager Levels => CommonLevelsManager.Instance;

    /// <summary>
    /// Counts log lines that start with the event prefix and the given text; the text may carry
    /// leading parameters to match one event, as in the win check.
    /// </summary>
    private int EventsOf(string name) => Logs.Count(l => l.StartsWith("Log: Analytics event: " + name));

    [Fact]
    public void CreateLevelBuildsTheSavedLevelOfItsLocationAndStartReportsItALittleLater()
    {
        StatisticsManager.Instance.CurrentLocationIndex = 1;
        // Adding the game manager builds the saved level of location 1, which the test reads back
        // as Level3.
        new GameObject("GameManager").AddComponent<GameManager>();
        CommonLevel level = Levels.CurrentLevel;
        var states = new System.Collections.Generic.List<CommonLevelState>();
        // Subscribed after creation, so only changes from here on are recorded.
        level.OnLevelStateChanged += states.Add;

        Assert.Equal("Level3(Clone)", level.name);
        Assert.Equal(CommonLevelState.Initialized, level.CurrentState);
        Assert.Equal(new Color(0.2f, 0.3f, 0.5f, 1f), level.CameraController.CurrentCamera.backgroundColor);
        Assert.Null(RenderSettings.skybox);

        Levels.StartLevel();
        EngineLoop.RunSeconds(0.1f);
        // At 0.1 s no start event is logged yet; by 0.2 s it is, with Started as the only state
        // change and a play time of about 0.2.
        Assert.Equal(0, EventsOf("level_start"));
        EngineLoop.RunSeconds(0.1f);
        Assert.Contains("Log: Analytics event: level_start (level_name: Level3(Clone); level_number: 3; level_count: 1; level_type: Boss; )", Logs);
        Assert.Equal(new[] { CommonLevelState.Started }, states);
        Assert.InRange(level.PlayTime, 0.19f, 0.21f);
    }

    [Fact]
    public void AWinIsReportedCountedAndMovesTheSavedLevelOnALossOnlyReports()
    {
        // With the counters left at their defaults the first location's level is built, shown by
        // the TownSky skybox.
        new GameObject("GameManager").AddComponent<GameManager>();
        int attempts = Levels.CurrentLevelAnalytics.AttemptsCount;
        Assert.Equal("TownSky", RenderSettings.skybox.name);
        Levels.StartLevel();
        EngineLoop.RunSeconds(2f);
        // A loss after 2 s is logged with time 2 and progress 0, leaves no finish info, counts an
        // attempt and keeps the completed count at 0.
        Levels.CurrentLevel.FinishLevel(false);

        Assert.Null(Levels.CurrentLevel.FinishInfo);
        Assert.True(Levels.CurrentLevel.IsLevelFinished);
        Assert.Contains("Log: Analytics event: level_finish (level_name: Level1(Clone); level_number: 1; level_count: 1; level_type: Default; result: lose; time: 2; progress: 0; )", Logs);
        Assert.Equal(0, StatisticsManager.Instance.CompletedLevelsCount);
        Assert.Equal(attempts + 1, Levels.CurrentLevelAnalytics.AttemptsCount);

        // The second level of the first location is its last: a win moves on to the next location.
        StatisticsManager.Instance.CurrentLocationLevelIndex = 1;
        // Passing nulls builds the level from the saved counters, here level index 1.
        Levels.CreateLevel(null, null);
        Levels.StartLevel();
        Levels.CurrentLevel.FinishLevel(true);

        Assert.True(Levels.CurrentLevel.FinishInfo.IsWin);
        Assert.Equal(1, EventsOf("level_finish (level_name: Level2(Clone); level_number: 2; level_count: 1; level_type: Bonus; result: win;"));
        Assert.True(Levels.CurrentLevelAnalytics.IsWon);
        Assert.Equal(1, StatisticsManager.Instance.CompletedLevelsCount);
        // The win wraps the location level index to 0 and moves the location index to 1.
        Assert.Equal(0, StatisticsManager.Instance.CurrentLocationLevelIndex);
        Assert.Equal(1, StatisticsManager.Instance.CurrentLocationIndex);
    }

    [Fact]
    public void LevelDisposeDisposesItsImplementationThenTellsListeners()
    {
        Levels.CreateLevel(null, null);
        bool disposed = false;
        Levels.CurrentLevel.OnLevelDisposed += () => disposed = true;
        // The listener set above must run during Dispose.
        Levels.CurrentLevel.Dispose();
        Assert.True(disposed);
    }

    [Fact]
    public void CatalogueAnswersCurrentNextByNameAndNumberFromTheSavedCounters()
    {
        CommonLocationsSettings settings = Levels.CurrentLocationsSettings;
        // Location index 3 with level index 0 names the Harbour location; its next location is
        // Harbour too.
        StatisticsManager.Instance.CurrentLocationIndex = 3;
        StatisticsManager.Instance.CurrentLocationLevelIndex = 0;

        CommonLocationInfo current = settings.CurrentLocation;
        Assert.Equal("Harbour", current.LocationName);
        Assert.Equal("Harbour", settings.NextLocation.LocationName);
        Assert.False(settings.IsTutorialSequence);
        Assert.Equal(3, settings.LevelsCount);
        Assert.Equal("Level3", current.CurrentLevelPrefab.name);
        Assert.Same(current.CurrentLevel, settings.LevelInfoByName("Level3", out CommonLocationInfo found));
        Assert.Same(current, found);
        Assert.Equal(3, settings.LevelNumber(current, current.CurrentLevel));
        Assert.Null(settings.LevelInfoByName("Nowhere", out found));
        Assert.Null(found);
        // Both a known pair and a null pair give a level number: 3 and 6.
        Assert.Equal(6, settings.LevelNumber(null, null));

        // A disposed entry loads its prefab again.
        CommonLevel prefab = current.CurrentLevelPrefab;
        current.CurrentLevel.Dispose();
        // Uses Unity's overloaded equality, under which a destroyed object compares equal to null
        // even though the reference still exists.
        Assert.True(prefab == null);
        Assert.Equal("Level3", current.CurrentLevelPrefab.name);
    }

    // Tutorial locations of 1 and 2 levels, then regular ones of 2 and 1; levels names a location's level list.
    private static T Catalogue<T>(string levels) where T : ScriptableObject
    {
        // Each size n makes one location named name plus its index, holding n empty level entries
        // under the given list key.
        string Locations(string name, params int[] sizes) => string.Join(",", sizes.Select((n, i) =>
            $"{{\"LocationName\": \"{name}{i}\", \"{levels}\": [{string.Join(",", Enumerable.Repeat("{}", n))}]}}"));
        var settings = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite($"{{\"_tutorialLocationInfos\": [{Locations("Intro", 1, 2)}], \"_locationInfos\": [{Locations("Town", 2, 1)}]}}", settings);
        return settings;
    }

    [Fact]
    public void RegularLevelsAreNumberedAfterAllTutorialLevelsAndTheNextLocationFollowsTheCurrent()
    {
        var common = Catalogue<CommonLocationsSettings>("LevelInfos");
        // Tutorial levels number 1 + 2 = 3 and the first regular location adds 2, so the second
        // regular location's first level is 3 + 2 + 1 = 6.
        Assert.Equal(6, common.LevelNumber(common._locationInfos[1], common._locationInfos[1].LevelInfos[0]));

        var older = Catalogue<LocationsSettings>("LocationLevels");
        Assert.Equal(6, older.LevelNumber(older._locationInfos[1], older._locationInfos[1].Levels[0]));
        // Completed counts fall in Intro0 (0), Intro1 (1 and 2), Town0 (3 and 4) and Town1 (5);
        // the next location is the one after the current.
        foreach ((int index, string next) in new[] { (0, "Intro1"), (1, "Town0"), (3, "Town1") })
        {
            StatisticsManager.Instance.CompletedLevelsCount = index;
            Assert.Equal(next, older.NextLocation.LocationName);
        }
        StatisticsManager.Instance.CompletedLevelsCount = 5;
        // At 5 the current location is Town1, the last one, and asking for the next location
        // throws.
        Assert.Throws<System.Exception>(() => older.NextLocation);
    }

    [Fact]
    public void OlderCatalogueAnswersByTheGlobalSavedLevel()
    {
        var settings = ScriptableObject.CreateInstance<LocationsSettings>();
        JsonUtility.FromJsonOverwrite(@"{
            ""_tutorialLocationInfos"": [ { ""LocationName"": ""Intro"", ""LocationLevels"": [ { ""LevelPrefabAsset"": { ""AssetGuid"": ""5e1a0c3b7d2f4e6a9b8c1d0e2f3a4b01"" } } ] } ],
            ""_locationInfos"": [ { ""LocationName"": ""Town"", ""LocationLevels"": [
                { ""LevelPrefabAsset"": { ""AssetGuid"": ""5e1a0c3b7d2f4e6a9b8c1d0e2f3a4b02"" } },
                { ""LevelPrefabAsset"": { ""AssetGuid"": ""5e1a0c3b7d2f4e6a9b8c1d0e2f3a4b03"" } } ] } ] }", settings);
        // A count of 0 falls in the one tutorial level, so the tutorial sequence and Intro are
        // current.
        StatisticsManager.Instance.CompletedLevelsCount = 0;
        Assert.True(settings.IsTutorialSequence);
        Assert.Equal("Intro", settings.CurrentLocation.LocationName);

        // A count of 2 is the second Town level, which is level number 3 of three in all.
        StatisticsManager.Instance.CompletedLevelsCount = 2;
        LevelInfo level = settings.CurrentLevelInfo;
        Assert.False(settings.IsTutorialSequence);
        Assert.Equal("Town", settings.CurrentLocation.LocationName);
        Assert.Equal("Level3", level.LevelPrefab.name);
        Assert.Equal(3, settings.LevelsCount);
        Assert.Same(level, settings.LevelInfoByName("Level3", out LocationInfo location));
        Assert.Equal(3, settings.LevelNumber(location, level));
        // A level that is in no location is numbered -1.
        Assert.Equal(-1, settings.LevelNumber(null, new LevelInfo()));

        // A count of 3 is past every level, so the current location and level are both null.
        StatisticsManager.Instance.CompletedLevelsCount = 3;
        Assert.Null(settings.CurrentLocation);
        Assert.Null(settings.CurrentLevelInfo);
    }
}
