// Stand-in for UnityEngine.MonoBehaviour and the yield instructions: messages are found by name (any
// access level, most derived first) and coroutines are stepped by EngineLoop in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1 && !candidate.IsGenericMethodDefinition) { m = candidate; break; }
                return methods[(type, name)] = m;
            }
        }

        internal static object Invoke(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (EngineLoop.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        internal bool HasMessage(string name) => FindMethod(GetType(), name) != null;

        internal bool ReceiveMessage(string name, object arg)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            object result = Invoke(this, name, arg);
            if (result is IEnumerator routine) StartCoroutine(routine);
            return true;
        }

        internal override void OnAwakeMessage() => Invoke(this, "Awake");
        internal override void OnEnabledMessage() => Invoke(this, "OnEnable");
        internal override void OnDisabledMessage() => Invoke(this, "OnDisable");
        internal override void OnDeactivated() => StopAllCoroutines();
        internal override void OnDestroyMessage() { StopAllCoroutines(); Invoke(this, "OnDestroy"); }
        internal void RunStart()
        {
            started = true;
            if (Invoke(this, "Start") is IEnumerator routine) StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && gameObject != null && !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step(EngineLoop.Phase.Start);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Invoke(this, methodName));
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Invoke(this, methodName, value));

        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.Stop(); coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.Root == routine) StopCoroutine(c);
        }
        /// <summary>
        /// Stops any coroutine whose iterator type was generated for a method of that name, however
        /// the coroutine was started. Unity stops only coroutines that were started with the string
        /// overload.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.MethodName == methodName) StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float waitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f) waitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < waitUntil;
                if (!wait) waitUntil = -1f;
                return wait;
            }
        }
        public override void Reset() { waitUntil = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// In this stub progress goes straight from 0 to 1, and allowSceneActivation and priority
        /// are never read. Unity reports the values in between, and holds a scene load at 0.9 while
        /// allowSceneActivation is false.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish() { isDone = true; completed?.Invoke(this); }
    }

    // A running routine: a stack of enumerators (nested IEnumerators run inside their parent) and what
    // it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeAt;
        internal readonly IEnumerator Root;
        internal string MethodName => Root?.GetType().Name.Split('>')[0].TrimStart('<');
        internal bool IsDone { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop() { IsDone = true; stack.Clear(); }

        // Whether this routine may continue in the given phase of the frame.
        private bool Ready(EngineLoop.Phase phase)
        {
            switch (waitingFor)
            {
                case null: return phase == EngineLoop.Phase.Update && Time.frameCount > yieldFrame;
                case WaitForEndOfFrame _: return phase == EngineLoop.Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == EngineLoop.Phase.Fixed;
                case WaitForSeconds _: return phase == EngineLoop.Phase.Update && Time.frameCount > yieldFrame && Time.time >= resumeAt;
                case Coroutine c: return phase == EngineLoop.Phase.Update && c.IsDone;
                case AsyncOperation op: return phase == EngineLoop.Phase.Update && op.isDone;
                case IEnumerator custom: return phase == EngineLoop.Phase.Update && Time.frameCount > yieldFrame && !custom.MoveNext();
                default: return phase == EngineLoop.Phase.Update;
            }
        }

        internal void Step(EngineLoop.Phase phase)
        {
            if (IsDone || owner.isDestroyed) return;
            if (phase != EngineLoop.Phase.Start && !Ready(phase)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Stop();
                    owner.coroutines.Remove(this);
                    Debug.LogException(e);
                    if (EngineLoop.ThrowExceptions) throw;
                    return;
                }
                if (IsDone) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                if (y is CustomYieldInstruction custom && !custom.keepWaiting) continue;
                if (y is Coroutine other && other.IsDone) continue;
                waitingFor = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    resumeAt = Time.time + w.seconds;
                    if (w.seconds <= 0f) resumeAt = Time.time;
                }
                return;
            }
            IsDone = true;
            owner.coroutines.Remove(this);
        }

        private int yieldFrame;
    }
}
