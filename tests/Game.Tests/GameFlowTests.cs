using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The shipped levels played from the menu's start button: the player (tagged "Player") walks into
/// the level's trigger zones.
/// </summary>
public class GameFlowTests : EngineTest
{
    /// <summary>
    /// The player is looked up one frame after the start click, once the level is built.
    /// </summary>
    private static CharacterBase StartLevel()
    {
        StartGame();
        Assert.True(EventSystem.Click(GameObject.Find("startButton")));
        EngineLoop.RunFrame();
        return GameObject.FindWithTag("Player").GetComponent<CharacterBase>();
    }

    private static void Enter(string trigger, CharacterBase character) =>
        PhysicsEvents.Enter(GameObject.Find(trigger).GetComponent<Collider>(), character.MainCollider);

    private static void Click<T>(string button) where T : ScreenBase =>
        Assert.True(EventSystem.Click(ScreensManager.Instance.GetCurrentScreen<T>().transform.Find(button).gameObject));

    [Fact]
    public void TheCameraFollowsThePlayerAndTheTeamReachingTheFinishWinsOncePaidPerCharacter()
    {
        CharacterBase player = StartLevel();
        CommonLevel level = GameManager.Instance.CurrentLevel;
        Assert.Same(level.CameraController.CurrentCamera, Camera.main);
        player.transform.position = new Vector3(0f, 0f, 10f);
        EngineLoop.RunSeconds(3f);
        // The camera settles at (0, 8, 2) for the player at (0, 0, 10), 8 up and 8 behind.
        Assert.True(Vector3.Distance(new Vector3(0f, 8f, 2f), Camera.main.transform.position) < 0.01f);

        // Two more of the team, as the level would hold them.
        var team = new[] { player, Object.Instantiate(Resources.Load<CharacterBase>("Level/Player"), level.transform), Object.Instantiate(Resources.Load<CharacterBase>("Level/Player"), level.transform) };
        team[1].Initialize();
        team[2].Initialize();
        int balance = Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.Balance;
        foreach (CharacterBase character in team)
            Enter("Finish", character);
        EngineLoop.RunSeconds(1f);

        // Three characters finish, but the level ends only once, with one finish log.
        Assert.Single(Logs, l => l.Contains("level_finish (level_name: Level1(Clone);") && l.Contains("result: win;"));
        Assert.Equal(1, StatisticsManager.Instance.CurrentLocationLevelIndex);
        Assert.Equal(GameState.Finish, GameManager.Instance.GameState);
        Assert.Equal("x3", GameObject.Find("finishedCharactersCountText").GetComponent<UnityEngine.UI.Text>().text);
        Click<FinishWinScreen>("nextButton");
        EngineLoop.RunSeconds(0.6f);
        // Paid only after nextButton: x3 finished characters gave +30.
        Assert.Equal(balance + 30, Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.Balance);
    }

    [Fact]
    public void DyingOffersARevivalThatBringsTheLevelBackToItsCheckpointAndSkippingItLosesAndBuildsItAgain()
    {
        // Set before the start so the run opens on the level that holds the checkpoint, trap and
        // spikes.
        StatisticsManager.Instance.CurrentLocationLevelIndex = 1;
        CharacterBase player = StartLevel();
        bool loaded = false;
        GameManager.Instance.CurrentLevel.OnCheckpointLoaded += () => loaded = true;
        player.transform.position = new Vector3(0f, 0f, 5f);
        Enter("Checkpoint", player);
        player.transform.position = new Vector3(0f, 0f, 8f);
        Enter("Trap", player);
        Enter("Spikes", player);

        Assert.False(player.IsAlive);
        Click<ReviveScreen>("reviveButton");
        Assert.True(player.IsAlive && loaded);
        // Revival returns the player to the checkpoint entered at z = 5, not to where it died at z
        // = 8.
        Assert.Equal(new Vector3(0f, 0f, 5f), player.transform.position);
        Assert.NotNull(ScreensManager.Instance.GetCurrentScreen<GameScreen>());

        Enter("Spikes", player);
        Click<ReviveScreen>("skipButton");
        Assert.Single(Logs, l => l.Contains("level_finish") && l.Contains("result: lose;"));
        Click<FinishLoseScreen>("nextButton");
        // Skipping the revival loses, and next builds the level anew.
        Assert.Equal("Level2(Clone)", GameManager.Instance.CurrentLevel.name);
        Assert.True(RenderSettings.skybox != null);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Error"));
    }
}
