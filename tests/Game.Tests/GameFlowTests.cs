using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameFlowTests : EngineTest
{
    private static CommonLevel StartLevel()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunFrames(3);
        Assert.True(EventSystem.Click(GameObject.Find("startButton")));
        return GameManager.Instance.CurrentLevel;
    }

    // What a level layout would hold: a checkpoint or the finish line (its row comes with the blank prefab).
    private static T Place<T>(CommonLevel level, string prefab, Vector3 position) where T : TriggerBase
    {
        T trigger = Object.Instantiate(Resources.Load<T>(prefab), level.transform);
        trigger.transform.position = position;
        trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        EngineLoop.RunFrame();
        return trigger;
    }

    private static void Enter(CharacterBase character, Component trigger)
    {
        character.transform.position = trigger.transform.position;
        PhysicsEvents.Enter(trigger.GetComponent<Collider>(), character.GetComponent<Collider>());
    }

    [Fact]
    public void MenuStartPlaysTheLevelCheckpointAndFinishLineWinItAndNextBuildsTheFollowingLevel()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunFrames(3);
        CommonLevel first = GameManager.Instance.CurrentLevel;
        Assert.Equal("Level1(Clone)", first.name);
        Assert.Equal(CommonLevelState.Initialized, first.CurrentState);

        Assert.True(EventSystem.Click(GameObject.Find("startButton")));
        Assert.Equal(CommonLevelState.Started, first.CurrentState);
        Assert.Equal(GameState.Game, GameManager.Instance.GameState);

        CheckpointTrigger checkpoint = Place<CheckpointTrigger>(first, "Level/Checkpoint", new Vector3(0, 0, 10));
        FinishTrigger finish = Place<FinishTrigger>(first, "Level/Finish", new Vector3(0, 0, 20));
        CharacterBase hero = CharacterMovementTests.Person("Hero", CharacterTeam.Player, Vector3.zero);

        Enter(hero, checkpoint);
        Assert.Same(checkpoint.transform, GameManager.Instance.CheckPoint);
        Enter(hero, finish);
        EngineLoop.RunFrames(2);

        Assert.True(first.FinishInfo.IsWin);
        Assert.Same(finish.transform, GameManager.Instance.CheckPoint);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: level_finish (level_name: Level1(Clone);") && l.Contains("result: win;"));

        GameManager.Instance.ShowNextLevel();
        EngineLoop.RunFrame();
        Assert.True(first == null);
        Assert.Equal("Level2(Clone)", GameManager.Instance.CurrentLevel.name);
        Assert.Equal(GameState.Menu, GameManager.Instance.GameState);
        Assert.True(ScreensManager.Instance.GetCurrentScreen<MenuScreen>() != null);
    }

    [Fact]
    public void FinishLineWithoutARowOrAnEnemyEntryDoesNotFinishAndALossKeepsTheCheckpoint()
    {
        CommonLevel level = StartLevel();
        FinishTrigger finish = Place<FinishTrigger>(level, "Level/Finish", new Vector3(0, 0, 20));
        finish.GetComponentInChildren<FinishContainer>().CurrentRow = null;
        CharacterBase guard = CharacterMovementTests.Person("Guard", CharacterTeam.Enemy, Vector3.zero);
        CharacterBase hero = CharacterMovementTests.Person("Hero", CharacterTeam.Player, Vector3.zero);
        GameManager.Instance.UpdateCheckPoint(null);

        Enter(guard, finish);
        EngineLoop.RunFrames(2);
        Assert.DoesNotContain(Logs, l => l.Contains("LEVEL ERROR"));
        Enter(hero, finish);
        EngineLoop.RunFrames(2);
        Assert.Contains(Logs, l => l.StartsWith("Error: LEVEL ERROR!!!"));
        Assert.Equal(CommonLevelState.Started, level.CurrentState);

        GameManager.Instance.ShowFinishScreen(FinishStatuses.Lose);
        Assert.Null(level.FinishInfo);
        Assert.Null(GameManager.Instance.CheckPoint);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);
    }
}
