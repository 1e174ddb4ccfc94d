using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameFlowTests : EngineTest
{
    [Fact]
    public void MenuStartPlaysTheLevelAWinFinishesItAndNextBuildsTheFollowingLevel()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunFrames(3);
        CommonLevel first = GameManager.Instance.CurrentLevel;
        Assert.Equal("Level1(Clone)", first.name);
        Assert.Equal(CommonLevelState.Initialized, first.CurrentState);

        Assert.True(EventSystem.Click(GameObject.Find("startButton")));
        Assert.Equal(CommonLevelState.Started, first.CurrentState);
        Assert.Equal(GameState.Game, GameManager.Instance.GameState);

        first.FinishLevel(true);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);

        GameManager.Instance.ShowNextLevel();
        EngineLoop.RunFrame();
        Assert.True(first == null);
        Assert.Equal("Level2(Clone)", GameManager.Instance.CurrentLevel.name);
        Assert.Equal(GameState.Menu, GameManager.Instance.GameState);
        Assert.True(ScreensManager.Instance.GetCurrentScreen<MenuScreen>() != null);
    }
}
