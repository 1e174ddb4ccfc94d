/*
 * Plays level two through its win, lose and revive flows and its key card door, going through
 * screens and buttons the way a player would. Tests touch triggers by name, click buttons on
 * whichever screen is current and check teams, life, screen text, money and the analytics lines in
 * the log. The order of touches in each test is the scenario itself, so a reordered step tests
 * something else.
 */
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The second level played as a player would: deaths on the spikes, the revival, recruits at the
/// finish and the key card door.
/// </summary>
public class LevelPlayTests : LockTest
{
    /// <summary>
    /// Looks up the named child on the current screen of type T and clicks it; the bool result is
    /// asserted, and it is false when a click is not taken, as with the second next click in the
    /// finish test.
    /// </summary>
    private static bool Click<T>(string button) where T : ScreenBase =>
        EventSystem.Click(ScreensManager.Instance.GetCurrentScreen<T>().transform.Find(button).gameObject);

    [Fact]
    public void AnyoneOnTheSpikesDiesAndOnlyThePlayersTeamsLastDeathOffersOneRevival()
    {
        StartLevel2();
        // The trap is touched before any death on the spikes in each of these scenarios.
        Touch("Trap");
        // Deaths of a hostage, the thug and the guard must each kill the character but bring up no
        // revive screen.
        foreach (string who in new[] { "Hostage1", "Thug", "Guard" })
        {
            Touch("Spikes", who);
            Assert.False(Find<CharacterBase>(who).IsAlive);
        }
        Assert.Null(ScreensManager.Instance.GetCurrentScreen<ReviveScreen>());

        // A death after the player's, while the revive screen is up, leaves its one countdown alone.
        Touch("Spikes");
        Touch("Spikes", "Hostage2");
        Assert.True(Click<ReviveScreen>("skipButton"));
        // Skipping the revive leads to the lose screen, whose next button is then expected to
        // work.
        Assert.True(Click<FinishLoseScreen>("nextButton"));
        Tap("startButton");
        EngineLoop.RunSeconds(5.5f);
        // Exactly one lose finish is logged after 5.5 s, so the later hostage death added no
        // second finish.
        Assert.Single(Logs, l => l.Contains("level_finish") && l.Contains("result: lose;"));
    }

    [Fact]
    public void ARecruitBroughtBackByTheRevivalIsRecruitedAgain()
    {
        StartLevel2();
        CharacterBase hostage = Find<CharacterBase>("Hostage1");
        Touch("RecruitZone");
        // The player touches the zone first, then the hostage, which makes the hostage a recruit.
        Touch("RecruitZone", "Hostage1");
        Touch("Trap");
        Touch("Spikes");
        Touch("Spikes", "Hostage1");
        Assert.True(Click<ReviveScreen>("reviveButton"));
        // A revived recruit comes back with no team, so it has to enter the zone again to rejoin.
        Assert.Equal(CharacterTeam.None, hostage.CharacterTeam);
        Touch("RecruitZone");
        Touch("RecruitZone", "Hostage1");
        Assert.Equal(CharacterTeam.Player, hostage.CharacterTeam);
    }

    [Fact]
    public void RecruitsFollowingThePlayerIntoTheFinishAreCountedAndNextPaysOnce()
    {
        StartLevel2();
        string[] team = { "Player", "Hostage1", "Hostage2" };
        // All three touch the recruit zone, so both hostages become recruits.
        foreach (string who in team) Touch("RecruitZone", who);
        int balance = MainMoneyHandler.Instance.Balance;
        // The player reaching the finish twice is counted once.
        foreach (string who in new[] { "Player", "Player", "Hostage1", "Hostage2" })
        {
            Touch("Finish", who);
            // A frame runs after each touch, so each arrival is handled before the next.
            EngineLoop.RunFrame();
        }
        EngineLoop.RunSeconds(1f);
        // Three distinct arrivals give "x3"; the repeated player touch does not make it x4.
        Assert.Equal("x3", GameObject.Find("finishedCharactersCountText").GetComponent<Text>().text);
        Assert.True(Click<FinishWinScreen>("nextButton"));
        // The second click on next is refused, and the balance rises only once, by 30, after 0.6
        // s.
        Assert.False(Click<FinishWinScreen>("nextButton"));
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(balance + 30, MainMoneyHandler.Instance.Balance);
    }

    [Fact]
    public void TheKeyCardDoorRefusesThePlayerUntilTheLevelsCardIsPickedUpAndShown()
    {
        ScreensManager screens = StartLevel2();
        // The game screen must hold exactly one key card element, which is then used for its count
        // and animator.
        KeyCardUiElement card = Assert.Single(screens.GetCurrentScreen<GameScreen>().GetComponentsInChildren<KeyCardUiElement>());
        Text count = card.GetComponentInChildren<Text>();
        Collider leaf = Find<Transform>("KeyCardDoor").Find("DoorLeaf").GetComponent<Collider>();
        Assert.Equal("0/1", count.text);

        // Touching the door without the card leaves the leaf's collider on, so the way stays shut.
        Touch("KeyCardDoor");
        EngineLoop.RunSeconds(0.2f);
        Assert.True(leaf.enabled);
        Assert.True(card.GetComponentInChildren<Animator>().GetBool("Shake"));
        EngineLoop.RunSeconds(0.5f);
        // The shake flag is cleared again by 0.7 s after the touch.
        Assert.False(card.GetComponentInChildren<Animator>().GetBool("Shake"));

        // Picking up the card sets the count to "1/1" and removes the card object from the scene.
        Touch("KeyCard");
        Assert.Equal("1/1", count.text);
        Assert.Null(GameObject.Find("KeyCard"));
        Touch("KeyCardDoor");
        EngineLoop.RunSeconds(0.2f);
        // With the card held, the door turns off the leaf collider and sets its Open flag.
        Assert.False(leaf.enabled);
        Assert.True(leaf.GetComponent<Animator>().GetBool("Open"));
    }
}
