/*
 * Builds characters the way a level holds them and checks how they initialize, take damage, die,
 * attack, pick their start weapon, fight under a level and restore from a checkpoint. Place
 * assembles each character: a root with health, collider, animator, ragdoll limb, a weapon
 * controller holding a trigger fist, and an auto-damage controller, all wired into the character.
 * Each test calls Initialize before acting. It then reads the results from health values,
 * character state, animator parameters and the sorted sound names that Played returns. The
 * constructor stops running sound effects, clears the repeater's static play times and empties the
 * shared character registry, so every test starts with no registered characters. Set, Infos and
 * Spawner come from CharacterBehavioursTests through the static using.
 */
using System.Collections.Generic;
using System.Linq;
using MonetizationFramework.SoundManager;
using UnityEngine;
using Xunit;
using static CharacterBehavioursTests;

public class CharactersTests : EngineTest
{
    // A character as a level holds it: root with health, collider, animator, ragdoll body, auto damage
    // and a fist that hits through its trigger.
    private static T Place<T>(string name, CharacterTeam team, Vector3 position, float health, float distanceToAttack = 0f) where T : CharacterBase
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var character = go.AddComponent<T>();
        var healthComponent = go.AddComponent<HealthComponent>();
        // Initialize turns StartHealth into CurrentHealth, which is why the first test expects 100
        // right after Initialize.
        healthComponent.StartHealth = health;
        var collider = go.AddComponent<BoxCollider>();
        var animator = go.AddComponent<Animator>();
        var animatorController = go.AddComponent<AnimatorControllerBase>();
        Set(animatorController, "_character", character);
        Set(animatorController, "_animator", animator);
        // An empty idle list gives no team clip to override; the idle-clip test replaces it with
        // one Player clip.
        Set(animatorController, "_idleAnimations", new List<TeamAnimations>());
        // The root has no Rigidbody, so GetComponentInChildren<Rigidbody> in the tests finds this
        // limb. Tests expect it kinematic after Initialize and not kinematic after a kill.
        var limb = new GameObject(name + "Limb").AddComponent<Rigidbody>();
        limb.transform.SetParent(go.transform);
        var ragdoll = go.AddComponent<RagdollControllerBase>();
        Set(ragdoll, "_character", character);
        var fist = new GameObject(name + "Fist").AddComponent<Punch>();
        fist.transform.SetParent(go.transform);
        // The fist's collider is a trigger so that its hits arrive through the enter events the
        // weapon test raises.
        fist.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // 40 damage per hit, so one hit takes a 100-health character to 60.
        fist.DamageInfo = new DamageInfo(40f, null);
        var weapons = go.AddComponent<WeaponController>();
        // The fist is the only default weapon, so DefaultWeapons[0] in the tests is always this
        // fist.
        weapons.DefaultWeapons = new WeaponBase[] { fist };
        Set(weapons, "_character", character);
        var damage = go.AddComponent<AutoDamageController>();
        Set(damage, "_currentCharacter", character);
        Set(damage, "_weaponController", weapons);
        // Zero unless given. The vision test passes 2 so that a guard at the origin can reach a
        // foe 1.5 away.
        damage.DistanceToAttack = distanceToAttack;
        Set(damage, "_damageCollider", fist.GetComponent<Collider>());
        character.StartCharacterTeam = team;
        // Each placed character gets its own fresh collision controller and MoveTargetInfo, so no
        // two characters share these references.
        foreach (var (field, value) in new (string, object)[] { ("_healthComponent", healthComponent), ("_mainTransform", go.transform),
            ("_rootTransform", go.transform), ("_mainCollider", collider), ("_animatorController", animatorController),
            ("_ragdollController", ragdoll), ("_autoDamageController", damage), ("_weaponController", weapons),
            ("_characterCollision", go.AddComponent<CharacterCollisionController>()), ("_moveTargetInfo", new MoveTargetInfo()) })
            Set(character, field, value);
        return character;
    }

    // The effects the real sound manager's units play right now (a blank clip stops after a frame).
    private static string[] Played() => Object.FindObjectsOfType<AudioSourceUnit>()
        .Where(u => u.IsPlaying && u.AudioSource.clip != null).Select(u => u.Name).OrderBy(x => x).ToArray();

    public CharactersTests()
    {
        // Stops effects left over from an earlier test, so Played lists only what this test plays.
        SoundManager.Instance.StopEveryControllableSfx();
        // Advances the loop after the stop so stopped units no longer count as playing.
        EngineLoop.RunSeconds(0.3f);
        // The repeater's times outlive the scene while the test scene's clock starts again at zero.
        ((Dictionary<string, float>)typeof(SoundRepeater).GetField("_lastPlayTimes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        // Copies the list first, because RemoveCharacter changes CharactersList while the loop
        // walks it.
        foreach (CharacterBase c in CharactersComponent.CharactersList.ToArray()) CharactersComponent.RemoveCharacter(c);
    }

    [Fact]
    public void InitializeSetsTeamStateLayerHealthAndRegistersOnce()
    {
        var enemy = Place<EnemyCharacter>("Guard", CharacterTeam.Enemy, Vector3.zero, 100f);
        var changes = new List<string>();
        // Both events feed one list, so the assertion also checks their order: the team change
        // comes first, then the state.
        enemy.OnCharacterTeamChanged += (from, to, c) => changes.Add($"{from}->{to}");
        enemy.OnCharacterStateChanged += s => changes.Add(s.ToString());

        enemy.Initialize();

        Assert.Equal(new[] { "None->Enemy", "Idle" }, changes);
        Assert.Equal(LayerMask.NameToLayer("Enemy"), enemy.MainCollider.gameObject.layer);
        Assert.Equal(100f, enemy.HealthComponent.CurrentHealth);
        // After Initialize the animator holds an override controller. Its inner controller must
        // not be an override too, so the wrapping is one layer deep.
        var controller = (AnimatorOverrideController)enemy.CharacterAnimator.runtimeAnimatorController;
        Assert.IsNotType<AnimatorOverrideController>(controller.runtimeAnimatorController);
        Assert.True(enemy.GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.Equal(new CharacterBase[] { enemy }, CharactersComponent.EnumerateTeams(CharacterTeam.Enemy, true));
        Assert.Equal(CharacterTeam.Player, Teams.GetEnemyTeam(enemy.CharacterTeam));

        // Dispose unregisters the character and puts the inner controller back on the animator.
        enemy.Dispose();
        Assert.Empty(CharactersComponent.CharactersList);
        Assert.Same(controller.runtimeAnimatorController, enemy.CharacterAnimator.runtimeAnimatorController);
    }

    [Fact]
    public void DamageKillsOnceWithSoundEffectRagdollAndRegistryEvent()
    {
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, Vector3.zero, 100f);
        player.Initialize();
        var killed = new List<CharacterBase>();
        // The handler is on both the character event and the static registry event, so one kill
        // adds the player twice. The registry handler is removed right after the kill so it cannot
        // reach later tests.
        player.OnCharacterKilled += killed.Add;
        CharactersComponent.OnCharacterKilled += killed.Add;
        Set(player, "_killEffect", Spawner("Blood"));

        // TakeDamage returns true when it applies damage: 100 - 30 = 70, and the character is
        // still alive.
        Assert.True(player.TakeDamage(new DamageInfo(30f, null)));
        Assert.Equal(70f, player.HealthComponent.CurrentHealth);
        Assert.True(player.IsAlive);

        // The kill goes through the health component, not the character. The character's death
        // path must still run: state, collider, death sound, blood effect, ragdoll and animator.
        player.HealthComponent.ForceKill();
        CharactersComponent.OnCharacterKilled -= killed.Add;

        Assert.Equal(0f, player.HealthComponent.CurrentHealth);
        Assert.Equal(CharacterState.Killed, player.CurrentCharacterState);
        Assert.False(player.MainCollider.enabled);
        Assert.Equal(new[] { "DefaultDeath" }, Played());
        Assert.Equal(new CharacterBase[] { player, player }, killed);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), x => x.isPlaying);
        Assert.False(player.GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.False(player.CharacterAnimator.enabled);
        // A killed character refuses further damage and returns false.
        Assert.False(player.TakeDamage(new DamageInfo(10f, null)));
    }

    [Fact]
    public void EnemyKillFeedbackSlowsTimeThenRestoresIt()
    {
        var enemy = Place<EnemyCharacter>("Guard", CharacterTeam.Enemy, Vector3.zero, 50f);
        // The kill ramps time scale to 0.2 over 0.1 s and holds it for 0.5 s. At 0.2 s the scale
        // reads 0.2; at 0.8 s, past ramp and hold, it is back to 1.
        Set(enemy, "_killTimeScaleInfo", new TimeChangeInfo { TargetValue = 0.2f, Duration = 0.1f });
        Set(enemy, "_killTimeScaleDuration", 0.5f);
        Set(enemy, "_killSound", new[] { "Click" });
        enemy.Initialize();

        enemy.KillCurrentCharacter();
        Assert.False(enemy.IsAlive);
        // Played sorts the names, so the kill sound Click comes before DefaultDeath.
        Assert.Equal(new[] { "Click", "DefaultDeath" }, Played());
        EngineLoop.RunSeconds(0.2f);
        Assert.Equal(0.2f, Time.timeScale, 3);
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(1f, Time.timeScale, 3);
    }

    [Fact]
    public void WeaponHitsForeignCharactersOnlyInsideTheAttackWindow()
    {
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, Vector3.zero, 100f);
        var friend = Place<CustomCharacter>("Friend", CharacterTeam.Player, Vector3.zero, 100f);
        var enemy = Place<EnemyCharacter>("Guard", CharacterTeam.Enemy, Vector3.zero, 100f);
        player.Initialize(); friend.Initialize(); enemy.Initialize();
        var handler = player.gameObject.AddComponent<AnimationWeaponEventHandler>();
        Set(handler, "_weaponController", player.WeaponController);
        Set(handler, "_parentCharacter", player);
        // Both keys are active entries. startattack opens the fist's hit window and finishattack
        // closes it.
        Set(handler, "_eventInfos", Infos<AnimationWeaponEventHandler>(new[] { "Key", "IsActive" },
            new object[] { "startattack", true }, new object[] { "finishattack", true }));
        Collider fist = player.WeaponController.DefaultWeapons[0].GetComponent<Collider>();

        // Attack sets the animator flag and plays the attack sound. An enter event before
        // startattack still leaves the guard at 100.
        player.Attack();
        Assert.True(player.CharacterAnimator.GetBool("Attack"));
        Assert.Equal(new[] { "DefaultAttack" }, Played());
        UnityEngine.PhysicsEvents.Enter(fist, enemy.MainCollider);
        Assert.Equal(100f, enemy.HealthComponent.CurrentHealth);

        handler.OnEvent("startattack");
        // Two enters on the guard inside one window cost only 40 in total, and the teammate's
        // enter costs nothing.
        UnityEngine.PhysicsEvents.Enter(fist, enemy.MainCollider);
        UnityEngine.PhysicsEvents.Enter(fist, enemy.MainCollider);
        UnityEngine.PhysicsEvents.Enter(fist, friend.MainCollider);
        // IsSimpleHand is set before finishattack so the test can show that finishing the attack
        // clears it.
        player.CharacterAnimator.SetBool("IsSimpleHand", true);
        handler.OnEvent("finishattack");
        UnityEngine.PhysicsEvents.Enter(fist, enemy.MainCollider);

        // One hit from the 40-damage fist: 100 - 40 = 60, credited to the player as the source.
        Assert.Equal(60f, enemy.HealthComponent.CurrentHealth);
        Assert.Same(player, enemy.HealthComponent.LastDamageInfo.Source);
        Assert.Equal(100f, friend.HealthComponent.CurrentHealth);
        Assert.False(player.CharacterAnimator.GetBool("IsSimpleHand"));
    }

    [Fact]
    public void StartWeaponComesFromTheSettingsBeforeTheDefaultsWithTheStartDamage()
    {
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, Vector3.zero, 100f);
        // The start weapon from the settings is added as a second Punch under the main transform.
        // With _applyStartDamageInfo set, both it and the default fist take 25 damage.
        player.WeaponController.StartWeapon = WeaponsType.Punch;
        player.WeaponController.StartDamageInfo = new DamageInfo(25f, null);
        Set(player.WeaponController, "_applyStartDamageInfo", true);
        player.Initialize();

        // The settings list only Punch, so an Axe lookup returns null.
        Assert.Equal(new[] { "Punch" }, WeaponSettings.AvailableWeaponsNames());
        Assert.Null(WeaponSettings.Instance.GetWeaponInfo("Axe"));
        WeaponBase held = player.MainTransform.GetComponentsInChildren<Punch>().Single(x => x != player.WeaponController.DefaultWeapons[0]);
        Assert.Equal(25f, held.DamageInfo.Damage);
        Assert.Equal(25f, player.WeaponController.DefaultWeapons[0].DamageInfo.Damage);
        // Slot 1 starts the held start weapon and leaves the default fist idle.
        player.WeaponController.AttackStartSlot(1, true);
        Assert.True(held.IsAttacking);
        Assert.False(player.WeaponController.DefaultWeapons[0].IsAttacking);
    }

    [Fact]
    public void EnemyOfALevelAttacksAFoeInItsConeUntilItDies()
    {
        // The hero stands 1.5 ahead on +z, inside the guard's attack distance of 2. Behind stands
        // at -1, on the other side of the guard.
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, new Vector3(0f, 0f, 1.5f), 100f);
        var behind = Place<CustomCharacter>("Behind", CharacterTeam.Player, new Vector3(0f, 0f, -1f), 100f);
        var enemy = Place<EnemyCharacter>("Guard", CharacterTeam.Enemy, Vector3.zero, 100f, distanceToAttack: 2f);
        var eyes = new GameObject("Eyes");
        // The eyes stay inactive while the vision parts are wired, and are activated only once
        // every reference is in place.
        eyes.SetActive(false);
        eyes.transform.SetParent(enemy.transform);
        var vision = eyes.AddComponent<CustomEnemyVision>();
        Set(vision, "_damageController", enemy.AutoDamageController);
        Set(vision, "_meshFilter", eyes.AddComponent<MeshFilter>());
        Set(vision, "_meshRenderer", eyes.AddComponent<MeshRenderer>());
        var alert = new GameObject("Alert");
        alert.transform.SetParent(eyes.transform);
        var visionController = eyes.AddComponent<CustomEnemyVisionController>();
        Set(visionController, "_customEnemyVision", vision);
        Set(visionController, "_autoDamageController", enemy.AutoDamageController);
        Set(visionController, "_alertObject", alert);
        eyes.SetActive(true);
        var targeting = new List<bool>();
        enemy.AutoDamageController.OnSwitchTargeting += targeting.Add;
        var level = new GameObject("Level").AddComponent<CommonLevel>();
        Set(level, "_levelImplementation", level.gameObject.AddComponent<CommonLevelImplementation>());
        // Parenting under the level lets level.Initialize find and register all three characters.
        foreach (CharacterBase c in new CharacterBase[] { player, behind, enemy }) c.transform.SetParent(level.transform);
        level.Initialize();
        Assert.Equal(3, CharactersComponent.CharactersList.Count);
        Assert.False(alert.activeSelf);

        // Within 0.3 s the guard switches targeting on once and shows the alert.
        EngineLoop.RunSeconds(0.3f);
        Assert.Equal(new[] { true }, targeting);
        Assert.True(alert.activeSelf);
        EngineLoop.RunSeconds(0.2f);
        Assert.True(enemy.CharacterAnimator.GetBool("Attack"));
        // Clearing Attack lets the next check show that the guard attacks again, rather than
        // seeing the first flag still set.
        enemy.CharacterAnimator.SetBool("Attack", false);
        EngineLoop.RunSeconds(0.5f);
        Assert.True(enemy.CharacterAnimator.GetBool("Attack"));

        // Once the hero is dead, the guard switches targeting off and hides the alert, and Behind
        // stays alive.
        player.KillCurrentCharacter();
        EngineLoop.RunSeconds(0.6f);
        Assert.Equal(new[] { true, false }, targeting);
        Assert.False(alert.activeSelf);
        Assert.True(behind.IsAlive);

        // Disposing the level removes every character it registered.
        level.Dispose();
        Assert.Empty(CharactersComponent.CharactersList);
    }

    [Fact]
    public void IdleClipPerTeamRunFlagAndSoundKeys()
    {
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, Vector3.zero, 100f);
        var idle = new AnimationClip { name = "Idle" };
        // One Player clip, so Initialize puts it into the override controller's Idle slot.
        Set(player.AnimatorController, "_idleAnimations", new List<TeamAnimations> { new TeamAnimations { Team = CharacterTeam.Player, AnimationClips = new List<AnimationClip> { idle } } });
        player.Initialize();
        Assert.Same(idle, ((AnimatorOverrideController)player.CharacterAnimator.runtimeAnimatorController)["Idle"]);
        player.AnimatorController.IsRun = true;
        Assert.True(player.CharacterAnimator.GetBool("IsRun"));

        var sounds = player.gameObject.AddComponent<AnimationSoundsEventHandler>();
        Set(sounds, "_eventInfos", Infos<AnimationSoundsEventHandler>(new[] { "Key", "Sound" }, new object[] { "land", "Sfx" }));
        sounds.OnEvent("land");
        // shake has no entry, so Sfx is the only sound played.
        sounds.OnEvent("shake");
        Assert.Equal(new[] { "Sfx" }, Played());
    }

    [Fact]
    public void CheckpointRestoresLocalPose()
    {
        var player = Place<CustomCharacter>("Hero", CharacterTeam.Player, new Vector3(1f, 0f, 2f), 100f);
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        // The data is read before the pose changes. Applying it restores position (1, 0, 2) and a
        // yaw of 90.
        CheckpointData data = player.CheckpointData;
        player.transform.position = Vector3.zero;
        player.transform.rotation = Quaternion.identity;
        player.ApplyCheckpointData(data);
        Assert.Equal(new Vector3(1f, 0f, 2f), player.transform.position);
        Assert.Equal(90f, player.transform.eulerAngles.y, 2);

    }
}
