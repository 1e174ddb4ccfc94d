using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUiTests : EngineTest
{
    private static T Make<T>(string json) where T : Component
    {
        T component = Object.Instantiate(Placeholders.Prefab(typeof(T).Name, typeof(T))).GetComponent<T>();
        JsonUtility.FromJsonOverwrite(json, component);
        return component;
    }

    private static Text TextOf(Component component) => component.GetComponentInChildren<Text>(true);

    [Fact]
    public void LevelNumberShowsTheSavedLevelWithItsOffsetOrInItsFormat()
    {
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
        var hint = Make<CommonLevelTutorualUiComponent>("{\"_levelTutorialInfos\": [{\"Type\": \"Pressing\", \"Tutorial\": \"Hints/Press\"}, {\"Type\": \"OpenSimpleLock\", \"Tutorial\": \"Hints/Lock\"}]}");
        hint.Initialize(new CommonLevelTutorialShowInfo { TutorialType = "Pressing" });
        hint.Show();

        Assert.True(Resources.Load<GameObject>("Hints/Press").activeSelf);
        Assert.False(Resources.Load<GameObject>("Hints/Lock").activeSelf);
    }

    private static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);

    private const string ProgressLooks = @"{ ""_elementLevelInfos"": [], ""_elementProgressInfos"": [
        { ""ProgressType"": 0, ""ImageColor"": { ""r"": 1, ""g"": 1, ""b"": 0, ""a"": 1 }, ""EnabledObjects"": [] },
        { ""ProgressType"": 1, ""ImageColor"": { ""r"": 0, ""g"": 1, ""b"": 0, ""a"": 1 }, ""EnabledObjects"": [] },
        { ""ProgressType"": 2, ""ImageColor"": { ""r"": 0, ""g"": 0, ""b"": 0, ""a"": 1 }, ""EnabledObjects"": [] } ] }";

    [Fact]
    public void ProgressStripMarksLevelsOfTheLocationPopsInAndShrinksAwayAfterSixSeconds()
    {
        StatisticsManager.Instance.CurrentLocationIndex = 0;
        StatisticsManager.Instance.CurrentLocationLevelIndex = 1;
        new GameObject("GameManager").AddComponent<GameManager>();
        var strip = Make<CommonLocationProgressUiController>("{\"_maxNormalELementsCount\": 7, \"_downScalePerElement\": 0.1}");
        JsonUtility.FromJsonOverwrite(ProgressLooks, Field<CommonLocationProgressUiElement>(strip, "_progressUiElementPrefab"));
        strip.Create();
        strip.Show();
        EngineLoop.RunSeconds(0.5f);

        var colors = Field<System.Collections.Generic.List<CommonLocationProgressUiElement>>(strip, "_createdElements").ConvertAll(e => Field<Image>(e, "_mainImage").color);
        Assert.Equal(new[] { Color.green, new Color(1, 1, 0, 1) }, colors);
        Assert.Equal(Vector3.one, strip.transform.localScale);
        EngineLoop.RunSeconds(6f);
        Assert.Equal(Vector3.zero, strip.transform.localScale);
    }
}
