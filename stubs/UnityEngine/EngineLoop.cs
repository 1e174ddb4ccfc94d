// Stand-in for the engine's player loop: the host and the tests call RunFrame/RunFrames/RunSeconds to
// step a fixed time step, in Unity's order: FixedUpdate (own step), Start, Update, coroutines, frame
// hooks (tweens), LateUpdate, end-of-frame coroutines, then destroys scheduled for this frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        /// <summary>
        /// Here this is the summed FrameTime of the frames stepped so far and the same value as
        /// unscaledTime. In Unity it is wall-clock time since the player started, and it also grows
        /// while no frame runs.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale
        {
            get => scale;
            set { if (value < 0) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
        }
        private static float scale = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Here this is the same value as deltaTime. In Unity it is a smoothed average of recent
        /// frame times.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Nothing in this stub reads this. In Unity it caps a frame's deltaTime and so limits how
        /// many FixedUpdate steps one frame can run; the fixed loop here runs as many steps as the
        /// accumulator holds.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }

    public static class EngineLoop
    {
        public enum Phase { Start, Fixed, Update, EndOfFrame }

        private static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly List<(Object target, float at)> pendingDestroy = new List<(Object, float)>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static float fixedAccumulator;

        /// <summary>Seconds of one frame; 1/60 by default.</summary>
        public static float FrameTime { get; set; } = 1f / 60f;
        /// <summary>Rethrow exceptions from game code (tests); the host only logs them, as the engine does.</summary>
        public static bool ThrowExceptions { get; set; }
        /// <summary>Runs once a frame after the coroutines, scaled delta and unscaled delta passed (tweens use it).</summary>
        public static event Action<float, float> FrameHook;

        internal static IEnumerable<GameObject> SceneObjects => sceneObjects.ToArray().Where(g => !g.isDestroyed);
        internal static void Register(GameObject go) => sceneObjects.Add(go);
        internal static void Unregister(GameObject go) => sceneObjects.Remove(go);

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!pendingDestroy.Any(p => ReferenceEquals(p.target, obj))) pendingDestroy.Add((obj, Time.time + Mathf.Max(0f, delay)));
        }

        /// <summary>A fresh scene: destroys the objects not kept with DontDestroyOnLoad (the singletons live
        /// as long as the process, as in a player) and resets time, settings and hooks.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray()) if (go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyNow();
            pendingDestroy.Clear();
            invokes.Clear();
            FrameHook = null;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.timeSinceLevelLoad = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            fixedAccumulator = 0f;
            Application.IsQuitting = false;
            ResetHook?.Invoke();
        }
        internal static event Action ResetHook;

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }
        public static void RunSeconds(float seconds) { int n = Mathf.CeilToInt(seconds / FrameTime - 1e-4f); RunFrames(Math.Max(1, n)); }

        public static void RunFrame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            if (Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator += Time.deltaTime;
                while (fixedAccumulator >= Time.fixedDeltaTime)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.fixedTime += Time.fixedDeltaTime;
                    float frameDelta = Time.deltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    // These fixed steps run before the Start pass below, and this call doesn't
                    // check started or isActiveAndEnabled. A behaviour added since the last frame
                    // therefore gets FixedUpdate before its Start. In Unity, Start runs before a
                    // behaviour's first FixedUpdate.
                    foreach (MonoBehaviour m in Behaviours()) MonoBehaviour.Invoke(m, "FixedUpdate");
                    StepCoroutines(Phase.Fixed);
                    Time.deltaTime = frameDelta;
                }
            }

            foreach (MonoBehaviour m in Behaviours()) if (!m.started && m.isActiveAndEnabled) m.RunStart();
            foreach (MonoBehaviour m in Behaviours()) if (m.started && m.isActiveAndEnabled) MonoBehaviour.Invoke(m, "Update");
            RunInvokes();
            StepCoroutines(Phase.Update);
            FrameHook?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (MonoBehaviour m in Behaviours()) if (m.started && m.isActiveAndEnabled) MonoBehaviour.Invoke(m, "LateUpdate");
            StepCoroutines(Phase.EndOfFrame);

            foreach (var p in pendingDestroy.ToArray())
                if (p.at <= Time.time) { pendingDestroy.Remove(p); if (p.target) p.target.DestroyNow(); }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour m && !m.isDestroyed && m.enabledValue) list.Add(m);
            return list;
        }

        private static void StepCoroutines(Phase phase)
        {
            foreach (GameObject go in SceneObjects)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour m)
                        foreach (Coroutine co in m.coroutines.ToArray()) co.Step(phase);
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour, as the engine does when the app goes to the background.</summary>
        public static void SendApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void SendApplicationFocus(bool focus) => Broadcast("OnApplicationFocus", focus);
        /// <summary>OnApplicationQuit to every active behaviour, then the scene's objects are destroyed.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            Reset();
        }
        private static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour m in Behaviours()) MonoBehaviour.Invoke(m, message, arg);
        }

        private sealed class InvokeEntry { public MonoBehaviour Target; public string Method; public float At, Repeat; }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new InvokeEntry { Target = target, Method = method, At = Time.time + time, Repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.Target == target && (method == null || i.Method == method));
        internal static bool IsInvoking(MonoBehaviour target, string method) => invokes.Any(i => i.Target == target && i.Method == method);
        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.Target == null) { invokes.Remove(e); continue; }
                if (e.At > Time.time || !e.Target.isActiveAndEnabled) continue;
                if (e.Repeat > 0f) e.At += e.Repeat; else invokes.Remove(e);
                MonoBehaviour.Invoke(e.Target, e.Method);
            }
        }
    }
}
