/*
 * Drives level two from its start through the physics and engine loop and checks what its pieces
 * do in play. Each test starts the level, fires collider enter and exit events by hand and runs
 * frames or seconds of the loop. It then reads the result from live objects: the money balance,
 * the static recruit list, character teams, positions, animator values and health. Every test
 * depends on object names in the level, found by name through the helpers it inherits.
 */
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts the second level holds, as the game builds and starts it; the player walks into them.
/// </summary>
public class LevelPartsTests : LockTest
{
    [Fact]
    public void CoinsTouchedInOneStepEachAddTheirValueOnce()
    {
        StartLevel2();
        // Read after the level starts, so only the coin pickups below can change the expected
        // balance.
        int balance = MainMoneyHandler.Instance.Balance;
        Collider[] coins = { Find<Collider>("Coin1"), Find<Collider>("Coin2") };
        Collider player = Find<Collider>("Player");
        // Two walks enter both coins on two separate frames; the +20 below must still hold, so a
        // coin entered again after pickup adds nothing.
        for (int walk = 0; walk < 2; walk++)
        {
            foreach (Collider coin in coins) PhysicsEvents.Enter(coin, player);
            EngineLoop.RunFrame();
        }
        Assert.Equal(balance + 20, MainMoneyHandler.Instance.Balance);
        // A picked-up coin's object is switched off as well as paid.
        Assert.False(coins[1].gameObject.activeSelf);
    }

    [Fact]
    public void CharactersOfNoTeamJoinTheRecruitsAndTheFrontOneLeavesWhenThePlayerLeavesTheZone()
    {
        StartLevel2();
        // The recruit list is static and outlives a test, so it is emptied first to make the exact
        // list check below depend only on this test.
        CharactersComponent.RecruitableCharacters.Clear();
        // Player, both hostages and the thug all touch the zone; only the two hostages are
        // expected in the list, in the order they touched it, and the thug keeps the Enemy team.
        foreach (string who in new[] { "Player", "Hostage1", "Hostage2", "Thug" }) Touch("RecruitZone", who);
        CharacterBase first = Find<CharacterBase>("Hostage1"), second = Find<CharacterBase>("Hostage2");
        Assert.Equal(new[] { first, second }, CharactersComponent.RecruitableCharacters);
        Assert.Equal(CharacterTeam.Player, first.CharacterTeam);
        Assert.Equal(CharacterTeam.Enemy, Find<CharacterBase>("Thug").CharacterTeam);

        // The player leaving this zone drops the first recruit from the list and sets its team
        // back to None, while the second stays.
        PhysicsEvents.Exit(Find<Collider>("LeaveZone"), Find<Collider>("Player"));
        Assert.Equal(new[] { second }, CharactersComponent.RecruitableCharacters);
        Assert.Equal(CharacterTeam.None, first.CharacterTeam);
    }

    [Fact]
    public void ThePlankAndTheGuardPatrolTheirPathsAndTheGuardsVisionConeFollowsHim()
    {
        StartLevel2();
        Transform plank = Find<Transform>("Plank"), guard = Find<Transform>("Guard"), cone = Find<Transform>("GuardVision");
        var farthest = new float[2];
        float gap = 0f;
        // 150 steps of 0.02 s run 3 s of play; the largest local x each one reaches is kept.
        for (int i = 0; i < 150; i++)
        {
            EngineLoop.RunSeconds(0.02f);
            farthest[0] = Mathf.Max(farthest[0], plank.localPosition.x);
            farthest[1] = Mathf.Max(farthest[1], guard.localPosition.x);
            // Sampled once, at step 75 (1.5 s in), as the world x distance between the cone and
            // the guard.
            if (i == 75) gap = Mathf.Abs(cone.position.x - guard.position.x);
        }
        // Both patrols must reach a local x of about 8, within 7.8 to 8.3.
        Assert.InRange(farthest[0], 7.8f, 8.3f);
        Assert.InRange(farthest[1], 7.8f, 8.3f);
        Assert.InRange(gap, 0f, 0.6f);
    }

    [Fact]
    public void AlarmRayPlaysTheSirenAndSpawnsGuardsOnceUntilOneRunsIntoThePlayer()
    {
        StartLevel2();
        Animator siren = Find<Animator>("Siren");
        Touch("Laser");
        // A second touch must not add a second wave: two guards are expected below.
        Touch("Laser");
        Assert.Equal(Color.red, Find<SpriteRenderer>("raySprite").color);
        Assert.Equal(1f, siren.speed);
        // The level's own patrolling guard is left out by name, so only the spawned guards are
        // counted.
        EnemyCharacter[] guards = System.Array.FindAll(Object.FindObjectsOfType<EnemyCharacter>(), x => x.name != "Guard");
        Assert.Equal(2, guards.Length);
        EngineLoop.RunSeconds(0.1f);
        // After 0.1 s each spawned guard must have moved past z 5.1.
        Assert.All(guards, g => Assert.True(g.transform.position.z > 5.1f));

        // One spawned guard running into the player stops the siren, and only one EnemyCharacter
        // is left in the scene on the next frame.
        PhysicsEvents.Enter(guards[0].MainCollider, Find<Collider>("Player"));
        EngineLoop.RunFrame();
        Assert.Equal(0f, siren.speed);
        Assert.Single(Object.FindObjectsOfType<EnemyCharacter>());
    }

    [Fact]
    public void ThePlayerSwingsAtAnEnemyInReachAndItsStartWeaponHitsWhileTheSwingHoldsItOpen()
    {
        StartLevel2();
        CharacterBase thug = Find<CharacterBase>("Thug");
        // Puts the player one unit behind the thug on z, so the thug is in reach; one second lets
        // the attack flag be set.
        Find<Transform>("Player").position = thug.transform.position - Vector3.forward;
        EngineLoop.RunSeconds(1f);
        Assert.True(Find<Animator>("Player").GetBool("Attack"));
        // The punch touches the thug every frame; only the attack clip's window lets it hit.
        Collider punch = Find<Transform>("Player").GetComponentInChildren<Punch>().GetComponent<Collider>();
        for (int i = 0; i < 10; i++) { PhysicsEvents.Enter(punch, thug.MainCollider); EngineLoop.RunFrame(); PhysicsEvents.Exit(punch, thug.MainCollider); }
        // At least one of the ten frames must fall in the clip's hit window for health to drop
        // below 100.
        Assert.True(thug.HealthComponent.CurrentHealth < 100f);
    }
}
