using System.Collections.Generic;
using System.Reflection;
using AnimatorUtills;
using UnityEngine;
using Xunit;

public class CharacterBehavioursTests : EngineTest
{
    internal static void Set(object target, string field, object value)
    {
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new System.ArgumentException(field);
    }

    private class Recorder : AnimationEventHandler
    {
        public readonly List<string> Keys = new List<string>();
        public override void OnEvent(string eventKey) => Keys.Add(eventKey);
    }

    [Fact]
    public void SmallBehavioursDestroySpinAndClamp()
    {
        var doomed = new GameObject("Doomed").AddComponent<AutoDestroyGameObject>();
        Set(doomed, "_destroyTime", 0.5f);
        var spinner = new GameObject("Spinner").AddComponent<RotationScript>();
        spinner.Y = true;
        spinner.speedy = 90f;
        spinner.speedx = 90f;

        var body = new GameObject("Body").AddComponent<Rigidbody>();
        body.useGravity = false;
        var clamper = body.gameObject.AddComponent<RigidbodyClamper>();
        Set(clamper, "_rigidbody", body);
        System.Type infoType = typeof(RigidbodyClamper).GetNestedType("ClampInfo", BindingFlags.NonPublic);
        System.Type kind = typeof(RigidbodyClamper).GetNestedType("ClampType", BindingFlags.NonPublic);
        var infos = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(infoType));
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
        animator.SetInteger("IdWeapon", -1);
        random.OnStateEnter(animator, default, 0);
        Assert.InRange(animator.GetInteger("IdWeapon"), 0, 2);

        var group = new GameObject("Group").AddComponent<AnimationGroupEventHandler>();
        var first = group.gameObject.AddComponent<Recorder>();
        var second = group.gameObject.AddComponent<Recorder>();
        Set(group, "_handlers", new AnimationEventHandler[] { first, second });
        group.OnEvent("step");
        Assert.Equal(new[] { "step" }, first.Keys);
        Assert.Equal(new[] { "step" }, second.Keys);
    }
}
