// Stand-in for the engine's animation module: Animator (parameters kept, states played by name with
// their time advancing in the frame loop, StateMachineBehaviour callbacks on state changes), animator
// controllers and clips as blank assets, AnimationCurve with real Hermite interpolation, Gradient.
// There is no state graph here: triggers and bools are stored and read back; a trigger (or a bool set
// true) plays only the controller's clip of its name, Play/CrossFade play any state. A played clip's events reach the object's
// components as SendMessage, at their time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Components that advance with time (animators, particle systems, audio sources) implement this;
    // the clock walks the active scene objects once a frame from EngineLoop.FrameHook.
    internal interface IModuleTick
    {
        void Tick(float scaledDelta, float unscaledDelta);
    }

    internal static class ModuleClock
    {
        static ModuleClock()
        {
            EngineLoop.FrameHook += Tick;
            EngineLoop.ResetHook += () => EngineLoop.FrameHook += Tick;
        }

        internal static void Ensure() { }

        private static void Tick(float scaledDelta, float unscaledDelta)
        {
            foreach (GameObject go in EngineLoop.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is IModuleTick t && !c.isDestroyed) t.Tick(scaledDelta, unscaledDelta);
        }
    }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class Animator : Behaviour, IModuleTick
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
        private List<StateMachineBehaviour> behaviours;
        private RuntimeAnimatorController behavioursSource;
        private int behavioursOwnerId;

        private sealed class LayerState
        {
            public string Name;
            public int Hash;
            public float Time;
            public float Length = 1f;
            public bool Loop;
            public bool Entered;
            public AnimationClip Clip;
            public string PendingName;
            public int? PendingHash;
            public float PendingTime;
        }

        public Animator() { ModuleClock.Ensure(); }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Stored only: nothing moves the transform, unlike Unity, which applies the animation's
        /// root motion when this is true.
        /// </summary>
        public bool applyRootMotion { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        /// <summary>
        /// Counted from the highest layer index that was weighted or played, plus one, not from the
        /// controller's layers as in Unity.
        /// </summary>
        public int layerCount => Math.Max(1, layerWeights.Keys.Concat(layers.Keys).DefaultIfEmpty(0).Max() + 1);

        /// <summary>
        /// Hashes with FNV-1a, so the values are not the ones Unity's StringToHash gives, and hash
        /// constants copied from the engine will not match here.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char ch in name ?? "") { h ^= ch; h *= 16777619; }
                int hash = (int)h;
                lock (names) names[hash] = name;
                return hash;
            }
        }
        private static string NameOf(int hash) { lock (names) return names.TryGetValue(hash, out string n) ? n : null; }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value)
        {
            parameters[id] = value;
            if (value) Enter(id);
        }
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id)
        {
            // The trigger stays set until ResetTrigger, unlike Unity, where a transition that uses
            // it clears it.
            parameters[id] = true;
            Enter(id);
        }

        // A trigger, or a bool set true, plays the controller's clip of its name where it has one.
        private void Enter(int id)
        {
            if (runtimeAnimatorController?.FindClip(NameOf(id)) != null) Request(NameOf(id), id, 0, 0f);
        }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => parameters[id] = false;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;

        public float GetLayerWeight(int layerIndex) => layerIndex == 0 ? 1f : layerWeights.TryGetValue(layerIndex, out float w) ? w : 0f;
        public void SetLayerWeight(int layerIndex, float weight) { if (layerIndex > 0) layerWeights[layerIndex] = Mathf.Clamp01(weight); }

        // The change is applied on the animator's next update, as the engine does.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Request(StateName(stateName), null, layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Request(NameOf(stateNameHash), stateNameHash, layer, normalizedTime);
        /// <summary>
        /// The transition duration is ignored: the state is switched at once on the next update,
        /// where Unity blends over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(stateHashName, layer, normalizedTimeOffset);

        private static string StateName(string path) => path != null && path.Contains('.') ? path.Substring(path.LastIndexOf('.') + 1) : path;

        private void Request(string name, int? hash, int layer, float normalizedTime)
        {
            LayerState s = Layer(layer < 0 ? 0 : layer);
            s.PendingName = name;
            s.PendingHash = hash ?? StringToHash(name);
            s.PendingTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        private LayerState Layer(int index)
        {
            if (!layers.TryGetValue(index, out LayerState s)) layers[index] = s = new LayerState();
            return s;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState s = Layer(layerIndex);
            string layerName = layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;
            return new AnimatorStateInfo(s.Hash, s.Name == null ? s.Hash : StringToHash(layerName + "." + s.Name),
                s.Length > 0f ? s.Time / s.Length : 0f, s.Length, speed, s.Loop);
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour => Behaviours().OfType<T>().FirstOrDefault();
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => Behaviours().OfType<T>().ToArray();

        // Each animator gets its own copies of the controller's behaviours, as in the engine.
        private List<StateMachineBehaviour> Behaviours()
        {
            if (behaviours == null || behavioursSource != runtimeAnimatorController || behavioursOwnerId != GetInstanceID())
            {
                behavioursSource = runtimeAnimatorController;
                behavioursOwnerId = GetInstanceID();
                behaviours = runtimeAnimatorController == null ? new List<StateMachineBehaviour>()
                    : runtimeAnimatorController.StateBehaviours().Where(b => b != null).Select(b => Instantiate(b)).ToList();
            }
            return behaviours;
        }

        void IModuleTick.Tick(float scaledDelta, float unscaledDelta)
        {
            if (!isActiveAndEnabled) return;
            // AnimatePhysics is stepped once a frame like Normal, whereas Unity steps such an
            // animator with the physics update.
            float dt = (updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDelta : scaledDelta) * speed;
            foreach (var pair in layers.ToArray())
            {
                LayerState s = pair.Value;
                if (s.PendingHash.HasValue)
                {
                    if (s.Entered) foreach (var b in Behaviours()) b.OnStateExit(this, GetCurrentAnimatorStateInfo(pair.Key), pair.Key);
                    AnimationClip clip = s.Clip = runtimeAnimatorController?.FindClip(s.PendingName);
                    s.Name = s.PendingName;
                    s.Hash = s.PendingHash.Value;
                    s.Length = clip != null && clip.length > 0f ? clip.length : 1f;
                    s.Loop = clip != null && clip.isLooping;
                    s.Time = s.PendingTime * s.Length;
                    s.PendingHash = null;
                    s.Entered = true;
                    foreach (var b in Behaviours()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(pair.Key), pair.Key);
                    continue;
                }
                if (!s.Entered) continue;
                // Time is not wrapped on looping clips, so each event fires only in the first
                // cycle, unlike Unity, which fires it on every loop; only stringParameter reaches
                // the receiver.
                foreach (AnimationEvent e in s.Clip?.events ?? Array.Empty<AnimationEvent>())
                    if (e.time >= s.Time && e.time < s.Time + dt) SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
                s.Time += dt;
                foreach (var b in Behaviours()) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(pair.Key), pair.Key);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly int name, path;
        private readonly float time, stateLength, stateSpeed;
        private readonly bool looping;

        internal AnimatorStateInfo(int shortName, int fullPath, float normalizedTime, float length, float speed, bool loop)
        {
            name = shortName; path = fullPath; time = normalizedTime; stateLength = length; stateSpeed = speed; looping = loop;
        }

        public int shortNameHash => name;
        public int fullPathHash => path;
        public float normalizedTime => time;
        public float length => stateLength;
        public float speed => stateSpeed;
        public bool loop => looping;
        public bool IsName(string stateName) => Animator.StringToHash(stateName) == name || Animator.StringToHash(stateName) == path;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>The controller's clips (blank here; hosts and tests may fill them).</summary>
        public AnimationClip[] animationClips = new AnimationClip[0];
        /// <summary>Stand-in only: behaviours attached to the controller's states; every animator using
        /// the controller gets its own copies and they hear every state change.</summary>
        public List<StateMachineBehaviour> Behaviours { get; } = new List<StateMachineBehaviour>();

        internal virtual IEnumerable<StateMachineBehaviour> StateBehaviours() => Behaviours;
        internal virtual AnimationClip FindClip(string name) => name == null ? null : animationClips.FirstOrDefault(c => c != null && c.name == name);
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        // The override for the original clip of that name, else the original clip, else null.
        public AnimationClip this[string name]
        {
            get => overrides.TryGetValue(name, out AnimationClip c) ? c : runtimeAnimatorController?.FindClip(name);
            set => overrides[name] = value;
        }

        internal override IEnumerable<StateMachineBehaviour> StateBehaviours() =>
            runtimeAnimatorController?.StateBehaviours() ?? Enumerable.Empty<StateMachineBehaviour>();
        internal override AnimationClip FindClip(string name) => name == null ? null : this[name];
    }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; a blank clip (art not here) has none unless a host sets it.</summary>
        public float length { get; set; }
        public bool isLooping { get; set; }
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    // Field names follow the engine's JSON form of a key (time, value, inSlope, outSlope).
    public struct Keyframe
    {
        public float time, value;
        [SerializeField] private float inSlope, outSlope;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; inSlope = inTangent; outSlope = outTangent;
        }

        public float inTangent { get => inSlope; set => inSlope = value; }
        public float outTangent { get => outSlope; set => outSlope = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve = new Keyframe[0];

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Curve.Clone();
            set => m_Curve = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }
        public int length => m_Curve.Length;

        // Cubic Hermite between the two keys around the time, clamped outside the keys; an infinite
        // tangent makes a step.
        public float Evaluate(float time)
        {
            Keyframe[] k = m_Curve;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
    }

    /// <summary>
    /// Empty in this stub: unlike Unity's Gradient, it has no colour or alpha keys and no Evaluate.
    /// </summary>
    [Serializable]
    public class Gradient { }
}
