/*
 * Builds trigger zones and characters by hand, filling through Set the private fields a scene
 * would supply, then fires the engine's trigger message with PhysicsEvents and checks what each
 * zone did. Serialized gives new components the empty strings, arrays and serializable objects
 * Unity's serializer would, so the code under test does not meet null where a scene never has one.
 * The constructor clears shared state before each test: the multicall locker table and the sound
 * repeat guard's record. PlayTimes reads that record to tell whether an effect was let play.
 */
using System;
using System.Linq;
using System.Reflection;
using Belnetor.ResourcesFramework.Demo;
using MonetizationFramework.SoundManager;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Trigger zones as a level holds them: the player walks in (the engine's trigger message) and the
/// zone does its part.
/// </summary>
public class TriggerZonesTests : EngineTest
{
    /// <summary>
    /// DeclaredOnly with NonPublic lets Serialized see each base class's private fields by walking
    /// the hierarchy one type at a time.
    /// </summary>
    private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    // As Unity's serializer leaves them: no array, list, string or serializable class is null.
    private static T Serialized<T>(T component) where T : Component
    {
        // The walk stops before MonoBehaviour, so only the game's own classes are filled, and only
        // fields that are null and either public or marked SerializeField.
        for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Flags).Where(f => f.GetValue(component) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
            {
                // A string becomes "", an array becomes length 0 of its element type, and a
                // serializable class that is not a Unity Object gets a new instance; anything else
                // stays null.
                if (f.FieldType == typeof(string)) f.SetValue(component, "");
                else if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsDefined(typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(component, Activator.CreateInstance(f.FieldType));
            }
        return component;
    }

    /// <summary>
    /// The box collider is what the trigger message carries, and the health component starts at 100
    /// and is wired into the character before the team is set.
    /// </summary>
    private static T Character<T>(string name, CharacterTeam team, Vector3 position = default) where T : CharacterBase
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        var character = Serialized(go.AddComponent<T>());
        var health = go.AddComponent<HealthComponent>();
        health.StartHealth = 100f;
        health.Initialize();
        Set(character, "_healthComponent", health);
        character.CharacterTeam = team;
        return character;
    }

    /// <summary>
    /// The collider is made a trigger and wired into _triggerCollider; a null parent leaves the
    /// zone at the scene root.
    /// </summary>
    private static T Trigger<T>(string name, Transform parent = null) where T : TriggerBase
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.AddComponent<BoxCollider>().isTrigger = true;
        var trigger = Serialized(go.AddComponent<T>());
        Set(trigger, "_triggerCollider", go.GetComponent<Collider>());
        return trigger;
    }

    /// <summary>
    /// Both components must carry a Collider, since these colliders are what the message is sent
    /// with.
    /// </summary>
    private static void Enter(Component trigger, Component character) =>
        PhysicsEvents.Enter(trigger.GetComponent<Collider>(), character.GetComponent<Collider>());

    // The sound manager's repeat guard notes each effect it lets play.
    private static readonly System.Collections.IDictionary PlayTimes = (System.Collections.IDictionary)typeof(SoundRepeater)
        .GetField("_lastPlayTimes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    public TriggerZonesTests()
    {
        // A fresh locker table keeps lockers left by an earlier test from carrying over into this
        // one.
        Set(MulticallLockerManager.Instance, "_currentRunLockers", new System.Collections.Generic.Dictionary<object, Coroutine>());
        // Long enough to be heard playing when a test looks.
        PlayTimes.Clear();
    }

    private static CommonLevel Level()
    {
        var level = new GameObject("Level").AddComponent<CommonLevel>();
        // Registers the new level as the levels manager's current level, so triggers placed under
        // it belong to it.
        Set(CommonLevelsManager.Instance, "_currentLevel", level);
        return level;
    }

    /// <summary>
    /// The target is listed with the value true, so running the switcher is expected to activate
    /// it.
    /// </summary>
    private static GameObjectsSwitcher Switcher(GameObject target)
    {
        var switcher = new GameObjectsSwitcher();
        switcher.Add(target, true);
        return switcher;
    }

    [Fact]
    public void PlayerEnteringRunsTheActionsOnceAndItsSoundThenTheTriggerSwitchesOff()
    {
        var trigger = Trigger<TriggerBase>("Zone");
        var info = new MulticallInfo { DisableObject = true };
        int enabled = 0, disabled = 0;
        info.OnEnableAction.AddListener(() => enabled++);
        info.OnDisableAction.AddListener(() => disabled++);
        Set(trigger, "_triggerMulticallInfo", info);
        Set(trigger, "_shouldDisableAfterTrigger", true);
        Set(trigger, "_playerTriggerCollisionSounds", new[] { "Sfx" });
        var player = Character<CharacterBase>("Player", CharacterTeam.Player);
        // One frame lets the new components run their start-up before the player enters.
        EngineLoop.RunFrame();

        Enter(trigger, player);

        // Both actions run once; DisableObject deactivates the zone's object and
        // _shouldDisableAfterTrigger turns its collider off.
        Assert.Equal((1, 1), (enabled, disabled));
        Assert.True(PlayTimes.Contains("Sfx"));
        Assert.False(trigger.GetComponent<Collider>().enabled);
        Assert.False(trigger.gameObject.activeSelf);
    }

    /// <summary>
    /// Records the order in which the handlers are called.
    /// </summary>
    private class Recorder : TriggerBase
    {
        public string Calls = "";
        public override void AnyTrigger(CharacterBase character) => Calls += "any ";
        public override void PlayerTeamTrigger(CharacterBase character) => Calls += "player ";
        public override void AliveTrigger(CharacterBase character) => Calls += "alive ";
        public override void ExitTrigger(CharacterBase character) => Calls += "exit ";
    }

    [Fact]
    public void TouchesReachTheHandlersByTeamAndLifeAndWaitForTheMinimumTime()
    {
        var trigger = Trigger<Recorder>("Zone");
        var enemy = Character<CharacterBase>("Enemy", CharacterTeam.Enemy);
        var deadPlayer = Character<CharacterBase>("Dead", CharacterTeam.Player);
        deadPlayer.KillCurrentCharacter();
        var crate = new GameObject("Crate").AddComponent<BoxCollider>();
        EngineLoop.RunFrame();

        Enter(trigger, enemy);
        Enter(trigger, deadPlayer);
        Enter(trigger, crate);
        PhysicsEvents.Exit(trigger.GetComponent<Collider>(), enemy.GetComponent<Collider>());
        // Tracing the calls: the living enemy gives "any alive", the dead player "any player" (no
        // "alive"), the crate carries no character so it adds nothing, and leaving adds "exit".
        Assert.Equal("any alive any player exit ", trigger.Calls);

        var late = Trigger<TriggerBase>("Late");
        // A minimum time this large cannot have passed, so the enter action is held back.
        var info = new MulticallInfo { MinActivationTimePerSecond = 1e6f };
        int enabled = 0;
        info.OnEnableAction.AddListener(() => enabled++);
        Set(late, "_triggerMulticallInfo", info);
        Enter(late, enemy);
        Assert.Equal(0, enabled);
    }

    [Fact]
    public void TriggersOfALevelRestoredFromACheckpointSwitchThemselvesOffAtStart()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        var level = Level();
        var trigger = Trigger<TriggerBase>("Zone", level.transform);
        Set(trigger, "_shouldDisableAfterTrigger", true);
        EngineLoop.RunFrame();
        // Before a checkpoint load, a zone meant to switch off after triggering keeps its collider
        // on.
        Assert.True(trigger.GetComponent<Collider>().enabled);

        level.CheckpointLoaded();
        // Only a zone created after CheckpointLoaded is checked, and it starts with its collider
        // off.
        var restored = Trigger<TriggerBase>("Restored", level.transform);
        Set(restored, "_shouldDisableAfterTrigger", true);
        EngineLoop.RunFrame();

        Assert.False(restored.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void LivingCharacterArmsTheHazardForItsTimeAndTheArmedHazardKills()
    {
        var hazard = Trigger<ObstacleTriggerBase>("Saw");
        var animator = hazard.gameObject.AddComponent<Animator>();
        Set(hazard, "_animator", animator);
        var activator = Trigger<ObstacleTriggerActivator>("Plate");
        var warning = new GameObject("Warning");
        Set(activator, "_damageTrigger", hazard);
        Set(activator, "_activeTime", 2f);
        Set(activator, "_objectsSwitcherOnActivation", Switcher(warning));
        var player = Character<CharacterBase>("Player", CharacterTeam.Player);
        var enemy = Character<CharacterBase>("Enemy", CharacterTeam.Enemy);
        EngineLoop.RunFrame();
        Assert.False(warning.activeSelf);

        // Unarmed, the hazard does not hurt the enemy.
        Enter(hazard, enemy);
        Assert.True(enemy.IsAlive);
        // The living player on the plate arms the hazard: the warning object appears and the
        // animator's "Activate" flag is set.
        Enter(activator, player);
        Assert.True(warning.activeSelf);
        Assert.True(animator.GetBool("Activate"));
        Enter(hazard, enemy);
        Assert.False(enemy.IsAlive);

        // 2.1 s outlasts the 2 s active time, so the warning is gone, "Deactivate" is set and the
        // hazard no longer kills.
        EngineLoop.RunSeconds(2.1f);
        Assert.False(warning.activeSelf);
        Assert.True(animator.GetBool("Deactivate"));
        Enter(hazard, player);
        Assert.True(player.IsAlive);
    }

    /// <summary>
    /// Wires a door with one animator, one collider to disable on success, one object to switch on
    /// when open, and the "Sfx" opening sound.
    /// </summary>
    private static OpenDoorNoLockTrigger Door<T>(string name, Animator animator, Collider blocker, GameObject open) where T : OpenDoorNoLockTrigger
    {
        var door = Trigger<T>(name);
        Set(door, "_doorAnimations", new[] { animator });
        Set(door, "_collidersForDisableInSuccess", new[] { blocker });
        Set(door, "_openObjectsSwitcher", Switcher(open));
        Set(door, "_openingDoorSound", "Sfx");
        return door;
    }

    [Fact]
    public void DoorOpensForThePlayerAndFreesItsCaptivesToRunToTheirTarget()
    {
        var animator = new GameObject("Gate").AddComponent<Animator>();
        animator.enabled = false;
        var blocker = new GameObject("Bars").AddComponent<BoxCollider>();
        var light = new GameObject("GreenLight");
        light.SetActive(false);
        var door = Door<FreeCharacters>("Cell", animator, blocker, light);
        var captive = Character<CustomCharacter>("Captive", CharacterTeam.None);
        var agent = captive.gameObject.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        var exit = new GameObject("Exit").transform;
        exit.position = new Vector3(0, 0, 3);
        Set(captive, "_navMeshAgent", agent);
        Set(captive, "_targetPoint", exit);
        var captiveAnimator = captive.gameObject.AddComponent<AnimatorControllerBase>();
        Set(captiveAnimator, "_animator", captive.gameObject.AddComponent<Animator>());
        Set(captive, "_animatorController", captiveAnimator);
        var crate = new GameObject("Crate").AddComponent<Rigidbody>();
        crate.isKinematic = true;
        Set(door, "_characters", new System.Collections.Generic.List<CustomCharacter> { captive });
        Set(door, "_rigidbodies", new System.Collections.Generic.List<Rigidbody> { crate });
        Set(door, "_maxSpeedToTarget", 1f);
        var player = Character<CharacterBase>("Player", CharacterTeam.Player);
        EngineLoop.RunFrame();

        // The blocker goes off the moment the player enters, but the light stays off, so the
        // opening itself is delayed.
        Enter(door, player);
        Assert.False(blocker.enabled);
        Assert.False(light.activeSelf);

        // After 0.2 s the gate animator runs with "Open", the light and sound have come, the crate
        // is freed to physics and the captive runs.
        EngineLoop.RunSeconds(0.2f);
        Assert.True(animator.enabled && animator.GetBool("Open"));
        Assert.True(light.activeSelf);
        Assert.True(PlayTimes.Contains("Sfx"));
        Assert.False(crate.isKinematic);
        Assert.True(captive.AnimatorController.IsRun);
        EngineLoop.RunSeconds(2f);
        // Two more seconds bring the captive exactly onto the exit point.
        Assert.Equal(exit.position, captive.transform.position);
    }
}
