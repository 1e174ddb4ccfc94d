/*
 * Checks the smaller character parts one at a time: self-destruction, spinning, rigidbody
 * clamping, animator parameter helpers, animation event handlers, health and teams. Several
 * components keep their settings in private nested types, so the tests build these through
 * reflection and store them with Set. Infos builds a handler's private EventInfo list from rows of
 * field values. Spawner builds a pooled one-system particle effect. CharactersTests also uses both
 * helpers through a static using. Each test makes its own objects and advances time only through
 * EngineLoop.RunSeconds.
 */
using System.Collections.Generic;
using System.Reflection;
using AnimatorUtills;
using UnityEngine;
using Xunit;

public class CharacterBehavioursTests : EngineTest
{
    /// <summary>
    /// Keeps every key it receives, so the group test can check that each handler got the event.
    /// </summary>
    private class Recorder : AnimationEventHandler
    {
        public readonly List<string> Keys = new List<string>();
        public override void OnEvent(string eventKey) => Keys.Add(eventKey);
    }

    [Fact]
    public void SmallBehavioursDestroySpinAndClamp()
    {
        var doomed = new GameObject("Doomed").AddComponent<AutoDestroyGameObject>();
        // Destroys itself after 0.5 s: it is still present at 0.25 s and gone at 0.75 s.
        Set(doomed, "_destroyTime", 0.5f);
        var spinner = new GameObject("Spinner").AddComponent<RotationScript>();
        // Only Y is on. At 90 degrees per second, 0.75 s turns it about 67.5 degrees, inside the
        // expected 60–75, while x stays 0 even though speedx is set.
        spinner.Y = true;
        spinner.speedy = 90f;
        spinner.speedx = 90f;

        var body = new GameObject("Body").AddComponent<Rigidbody>();
        // No gravity, so only the velocities set below are measured.
        body.useGravity = false;
        var clamper = body.gameObject.AddComponent<RigidbodyClamper>();
        Set(clamper, "_rigidbody", body);
        // ClampInfo and ClampType are private, so the list is built with the runtime element type
        // and filled by field name.
        System.Type infoType = typeof(RigidbodyClamper).GetNestedType("ClampInfo", BindingFlags.NonPublic);
        System.Type kind = typeof(RigidbodyClamper).GetNestedType("ClampType", BindingFlags.NonPublic);
        var infos = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(infoType));
        // Enum values 0, 1 and 2 with maxima 0, 2 and 1. The test then expects speed 10 clamped to
        // 2 and angular speed 5 clamped to 1.
        foreach (var (type, max) in new[] { (0, 0f), (1, 2f), (2, 1f) })
        {
            object info = System.Activator.CreateInstance(infoType);
            infoType.GetField("Type").SetValue(info, System.Enum.ToObject(kind, type));
            infoType.GetField("MaxValue").SetValue(info, max);
            infos.Add(info);
        }
        Set(clamper, "_clampInfos", infos);
        body.velocity = new Vector3(10f, 0f, 0f);
        body.angularVelocity = new Vector3(0f, 5f, 0f);

        EngineLoop.RunSeconds(0.25f);
        Assert.True(doomed != null);
        Assert.Equal(2f, body.velocity.magnitude, 3);
        Assert.Equal(1f, body.angularVelocity.magnitude, 3);
        EngineLoop.RunSeconds(0.5f);

        Assert.True(doomed == null);
        float y = spinner.transform.eulerAngles.y;
        Assert.InRange(y, 60f, 75f);
        Assert.Equal(0f, spinner.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void AnimationPlumbingPushesParametersAndFansOutEvents()
    {
        var animator = new GameObject("Animator").AddComponent<Animator>();
        var other = new GameObject("Other").AddComponent<Animator>();
        var animators = new List<Animator> { animator, other };
        // Each call writes one parameter to every animator in the list, so the checks may read any
        // of them from either animator.
        AnimatorHelper.AnimatorsSet(animators, new AnimatorUtills.Bool { Name = "IsRun", Value = true });
        AnimatorHelper.AnimatorsSet(animators, new Float { Name = "Speed", Value = 0.5f });
        AnimatorHelper.AnimatorsSet(animators, new Int { Name = "Id", Value = 3 });
        AnimatorHelper.AnimatorsSet(animators, new Trigger { Name = "Attack" });
        Assert.True(other.GetBool("IsRun"));
        Assert.Equal(0.5f, other.GetFloat("Speed"));
        Assert.Equal(3, animator.GetInteger("Id"));
        Assert.True(animator.GetBool("Attack"));

        var random = ScriptableObject.CreateInstance<RandomAnimationState>();
        Set(random, "_countAnimations", 3);
        // Starting from -1 shows the state entry really wrote a value; with three animations it
        // must fall in 0 to 2.
        animator.SetInteger("IdWeapon", -1);
        random.OnStateEnter(animator, default, 0);
        Assert.InRange(animator.GetInteger("IdWeapon"), 0, 2);

        var group = new GameObject("Group").AddComponent<AnimationGroupEventHandler>();
        var first = group.gameObject.AddComponent<Recorder>();
        var second = group.gameObject.AddComponent<Recorder>();
        // The group forwards one event to each listed handler, and each one records it once.
        Set(group, "_handlers", new AnimationEventHandler[] { first, second });
        group.OnEvent("step");
        Assert.Equal(new[] { "step" }, first.Keys);
        Assert.Equal(new[] { "step" }, second.Keys);
    }

    private class EventRecorder : IEventHandler
    {
        public readonly List<string> Keys = new List<string>();
        public void OnEvent(string eventKey, params object[] pars) => Keys.Add(eventKey);
    }

    // The handler's private EventInfo list, one row of field values per entry.
    internal static object Infos<T>(string[] fields, params object[][] rows)
    {
        // T's EventInfo is private and nested. Each row fills the fields by position, so row[i]
        // goes into fields[i].
        System.Type infoType = typeof(T).GetNestedType("EventInfo", BindingFlags.NonPublic);
        var list = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(infoType));
        foreach (object[] row in rows)
        {
            object info = System.Activator.CreateInstance(infoType);
            for (int i = 0; i < fields.Length; i++) infoType.GetField(fields[i]).SetValue(info, row[i]);
            list.Add(info);
        }
        return list;
    }

    // A spawner of a one-system particle effect; the name keeps its pool apart from other tests'.
    internal static EffectSpawner Spawner(string name)
    {
        var prefab = new GameObject(name);
        var system = new GameObject("Sparks").AddComponent<ParticleSystem>();
        system.transform.SetParent(prefab.transform);
        Set(prefab.AddComponent<ParticleContainer>(), "_particles", new[] { system });
        // The prefab is inactive and serves only as the pool's template for spawned copies.
        prefab.SetActive(false);
        var spawnerObject = new GameObject(name + "Spawner");
        // The spawner object stays inactive while its info is set and is activated only once the
        // pool info is in place.
        spawnerObject.SetActive(false);
        var spawner = spawnerObject.AddComponent<EffectSpawner>();
        Set(spawner, "info", new EffectSpawnInfo { LifeTime = 1f, PoolInitInfo = new PoolInitializeInfo { PoolObject = prefab } });
        spawnerObject.SetActive(true);
        return spawner;
    }

    [Fact]
    public void AnimationKeysSpawnEffectsAndSendEvents()
    {
        var spawner = Spawner("StepDust");
        var effects = new GameObject("Body").AddComponent<AnimationEffectEventHandler>();
        Set(effects, "_eventInfos", Infos<AnimationEffectEventHandler>(new[] { "Key", "Effect" }, new object[] { "dust", spawner }));
        // A key with no entry spawns nothing, so no particle system is playing yet.
        effects.OnEvent("other");
        Assert.DoesNotContain(Object.FindObjectsOfType<ParticleSystem>(), x => x.isPlaying);
        effects.OnEvent("dust");
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), x => x.isPlaying);

        var sent = new EventRecorder();
        EventsManager.Instance.Subscribe(EventKeys.GameCardShakeEnded, sent, true);
        EventsManager.Instance.Subscribe(EventKeys.GameInfoHided, sent, true);
        var keys = effects.gameObject.AddComponent<AnimationKeysEventHandler>();
        Set(keys, "_infos", Infos<AnimationKeysEventHandler>(new[] { "Key", "EventKey" }, new object[] { "shake", EventKeys.GameCardShakeEnded }));
        // shake maps to its event key; unknown has no entry and sends nothing.
        keys.OnEvent("shake");
        keys.OnEvent("unknown");
        var listener = ScriptableObject.CreateInstance<StateAnimatorListener>();
        Set(listener, "exitKey", EventKeys.GameInfoHided);
        // The listener sends its exit key when the state exits, so the recorder holds both keys in
        // call order.
        listener.OnStateExit(new GameObject("A").AddComponent<Animator>(), default, 0);
        Assert.Equal(new[] { EventKeys.GameCardShakeEnded, EventKeys.GameInfoHided }, sent.Keys);
    }

    [Fact]
    public void HealthFallsToZeroOnceAndRefusesDamageOutsideLife()
    {
        var health = new GameObject("Body").AddComponent<HealthComponent>();
        health.StartHealth = 50f;
        var reported = new List<float>();
        health.OnHealthChanged += reported.Add;
        // Before Initialize the component refuses damage and reports no change.
        Assert.False(health.TryDamage(new DamageInfo(10f, null)));

        health.Initialize();
        var source = new GameObject("Hitter").AddComponent<CharacterBase>();
        // 50 - 20 = 30 is the first reported value, and the source is kept as the last damage
        // info.
        Assert.True(health.TryDamage(new DamageInfo(20f, source)));
        Assert.Same(source, health.LastDamageInfo.Source);
        // Kill reports 0 once. Damage and ForceKill on a dead component report nothing more, so
        // the list stays 30, 0.
        health.Kill(new DamageInfo(1f, source));
        Assert.False(health.IsAlive);
        Assert.False(health.TryDamage(new DamageInfo(5f, null)));
        health.ForceKill();
        Assert.Equal(new[] { 30f, 0f }, reported);

        // Initialize again restores life, so ForceKill takes the health back to 0.
        health.Initialize();
        health.ForceKill();
        Assert.Equal(0f, health.CurrentHealth);
    }

    [Fact]
    public void TeamsLayersAndRandomCountryInfo()
    {
        Assert.Equal(CharacterTeam.Player, Teams.GetEnemyTeam(CharacterTeam.Enemy));
        Assert.Equal(CharacterTeam.Enemy, Teams.GetEnemyTeam(CharacterTeam.Player));
        // None has no opposing team and maps to None.
        Assert.Equal(CharacterTeam.None, Teams.GetEnemyTeam(CharacterTeam.None));
        Assert.Equal(LayerMask.NameToLayer("Enemy"), CharacterTeam.Enemy.ToLayer());

        var settings = ScriptableObject.CreateInstance<CharacterCountrySettings>();
        var flag = new Sprite();
        Set(settings, "_names", new[] { "Ann" });
        Set(settings, "_availableCountries", new[] { flag });
        var ui = new GameObject("Country").AddComponent<CharacterCoutryUi>();
        Set(ui, "_name", ui.gameObject.AddComponent<UnityEngine.UI.Text>());
        Set(ui, "_country", new GameObject("Flag").AddComponent<UnityEngine.UI.Image>());
        // With one name and one flag, the random info can only pick those two.
        ui.Initialize(settings.RandomInfo);
        Assert.Equal("Ann", ui.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Same(flag, ((UnityEngine.UI.Image)typeof(CharacterCoutryUi).GetField("_country", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui)).sprite);
    }
}
