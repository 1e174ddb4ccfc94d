// Stand-in for DOTween's Tween, Tweener and Sequence: a tween keeps its own clock (delay, loops, ease)
// and is advanced by TweenManager once a frame from the engine loop's FrameHook.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal TweenCallback<int> onWaypointChange;

        internal float duration, delay, elapsedDelay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal Func<float, float> customEase;
        internal bool autoKill = true, isIndependentUpdate, isPlaying = true, startupDone;
        internal object target;
        internal Sequence owner;
        private int completedLoops;
        private bool isComplete;

        internal Tween(float duration, Ease ease)
        {
            this.duration = Mathf.Max(0f, duration);
            this.ease = ease;
            active = true;
            TweenManager.Add(this);
        }

        public bool active { get; private set; }
        public bool playedOnce { get; private set; }
        // Time inside the current loop, delay excluded.
        public float position { get; private set; }

        public bool IsActive() => active;
        public bool IsPlaying() => active && isPlaying;
        public bool IsComplete() => isComplete;
        public bool IsInitialized() => startupDone;
        public int CompletedLoops() => completedLoops;

        // Nested tweens are driven by their sequence and cannot be killed on their own.
        internal void KillTween(bool complete = false)
        {
            if (!active || owner != null) return;
            if (complete && !isComplete && loops >= 0) GotoElapsed(duration * loops);
            if (active) Deactivate();
        }

        internal virtual void Deactivate()
        {
            active = false;
            isPlaying = false;
            TweenManager.Remove(this);
        }

        internal float Span => delay + duration * Math.Max(1, loops);

        protected virtual void Startup() { }
        // Sets the tweened value for a time inside one loop.
        protected abstract void ApplyAt(float time, int loopIndex);

        protected float EasedFraction(float time, int loopIndex)
        {
            if (duration <= 0f) return 1f;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) time = duration - time;
            float t = Mathf.Clamp01(time / duration);
            return customEase != null ? customEase(t) : EaseCurves.Evaluate(ease, t);
        }

        // One frame: the delay runs out first, then the remaining time moves the tween.
        internal void Advance(float delta)
        {
            if (target is UnityEngine.Object o && o == null) { KillTween(); return; }
            if (elapsedDelay < delay)
            {
                elapsedDelay += delta;
                if (elapsedDelay < delay) return;
                delta = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            GotoElapsed(elapsed + delta);
        }

        // Time inside a sequence, the nested tween's delay included.
        internal void GotoLocal(float time)
        {
            if (time < delay)
            {
                elapsedDelay = time;
                if (startupDone && elapsed > 0f) GotoElapsed(0f);
                return;
            }
            elapsedDelay = delay;
            if (startupDone && time - delay == elapsed) return;
            GotoElapsed(time - delay);
        }

        // Moves to a time since the end of the delay, loops included, then raises the callbacks.
        internal void GotoElapsed(float total)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            playedOnce = true;
            bool wasComplete = isComplete;
            elapsed = Mathf.Max(0f, total);
            int loop;
            float time;
            bool done;
            if (duration <= 0f)
            {
                loop = Math.Max(1, loops);
                time = 0f;
                done = true;
            }
            else
            {
                loop = (int)(elapsed / duration);
                time = elapsed - loop * duration;
                done = loops >= 0 && loop >= loops;
                if (done)
                {
                    loop = loops;
                    time = duration;
                }
            }
            int applyLoop = done ? loop - 1 : loop;
            if (applyLoop > completedLoops) ApplyAt(duration, completedLoops);
            if (!active) return;
            completedLoops = loop;
            position = time;
            isComplete = done;
            isPlaying = isPlaying && !done;
            ApplyAt(done ? duration : time, applyLoop);
            if (!active) return;
            onUpdate?.Invoke();
            if (!active || !done || wasComplete) return;
            onComplete?.Invoke();
            if (active && autoKill && owner == null) KillTween();
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration, Ease.OutQuad) { }

        internal virtual void SwapToFrom() => throw new NotSupportedException("From() works on value tweens only");
    }

    // A value read through a getter and written through a setter, blended by lerp(start, end, eased).
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private T startValue, endValue;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) : base(duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.lerp = lerp;
        }

        protected override void Startup() => startValue = getter();

        protected override void ApplyAt(float time, int loopIndex) => setter(lerp(startValue, endValue, EasedFraction(time, loopIndex)));

        // From(): the given value becomes the start, the current one the end, and the target jumps there now.
        internal override void SwapToFrom()
        {
            T current = getter();
            startValue = endValue;
            endValue = current;
            startupDone = true;
            setter(startValue);
        }
    }

    // Moves a transform along straight segments at constant speed; waypoint 0 is where it starts.
    internal sealed class PathTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3[] path;
        private Vector3[] points;
        private float[] lengths;
        private int waypoint = -1;

        internal PathTweener(Transform transform, Vector3[] path, float duration) : base(duration)
        {
            this.transform = transform;
            this.path = (Vector3[])path.Clone();
        }

        protected override void Startup()
        {
            points = new Vector3[path.Length + 1];
            points[0] = transform.position;
            path.CopyTo(points, 1);
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        protected override void ApplyAt(float time, int loopIndex)
        {
            float total = lengths[lengths.Length - 1];
            float distance = total * EasedFraction(time, loopIndex);
            int index = 0;
            while (index + 1 < points.Length && lengths[index + 1] <= distance) index++;
            if (index + 1 < points.Length)
            {
                float segment = lengths[index + 1] - lengths[index];
                float f = segment > 0f ? (distance - lengths[index]) / segment : 0f;
                transform.position = Vector3.LerpUnclamped(points[index], points[index + 1], f);
            }
            else transform.position = points[index];

            if (index == waypoint) return;
            int from = index > waypoint ? waypoint + 1 : index;
            waypoint = index;
            for (int i = from; i <= index && active; i++) onWaypointChange?.Invoke(i);
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public Tween Tween;
            public TweenCallback Callback;
            public float At, Span;
            public bool Fired;
        }

        private readonly List<Item> items = new List<Item>();

        internal Sequence() : base(0f, Ease.Linear) { }

        public Sequence Append(Tween t)
        {
            if (t == null || !t.active || t.owner != null) return this;
            TweenManager.Remove(t);
            t.owner = this;
            if (t.loops < 0) t.loops = 1;
            var item = new Item { Tween = t, At = duration, Span = t.Span };
            items.Add(item);
            duration = Math.Max(duration, item.At + item.Span);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += Mathf.Max(0f, interval);
            return this;
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { Callback = callback, At = at });
            duration = Math.Max(duration, at);
        }

        protected override void ApplyAt(float time, int loopIndex)
        {
            float t = duration * EasedFraction(time, loopIndex);
            for (int i = 0; i < items.Count && active; i++)
            {
                Item item = items[i];
                if (item.Callback != null)
                {
                    if (t < item.At) item.Fired = false;
                    else if (!item.Fired)
                    {
                        item.Fired = true;
                        item.Callback();
                    }
                }
                else if (t >= item.At) item.Tween.GotoLocal(Mathf.Min(t - item.At, item.Span));
                else if (item.Tween.startupDone) item.Tween.GotoLocal(0f);
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (Item item in items) item.Tween?.Deactivate();
        }
    }

    // Runs the top-level tweens once a frame from EngineLoop.FrameHook; a fresh engine run kills them all.
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            EngineLoop.FrameHook += Update;
            EngineLoop.ResetHook += OnReset;
        }

        internal static void Add(Tween t) => tweens.Add(t);
        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static int Kill(object target, bool complete)
        {
            if (target == null) return 0;
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && (ReferenceEquals(t.target, target) || Equals(t.target, target)))
                {
                    t.KillTween(complete);
                    count++;
                }
            return count;
        }

        private static void OnReset()
        {
            foreach (Tween t in tweens.ToArray()) t.Deactivate();
            tweens.Clear();
            EngineLoop.FrameHook += Update;
        }

        // Tweens that exist when the hook starts move by this frame's delta; tweens made inside it wait for the next frame.
        private static void Update(float scaledDelta, float unscaledDelta)
        {
            if (tweens.Count == 0) return;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.isPlaying || t.owner != null) continue;
                try
                {
                    // Every top-level tween moves in this one per-frame hook, by scaled or
                    // unscaled time. DOTween can also run tweens in late, fixed or manual updates
                    // (its UpdateType), and this stub has no setting for that.
                    t.Advance(t.isIndependentUpdate ? unscaledDelta : scaledDelta);
                }
                catch (Exception e)
                {
                    t.KillTween();
                    Debug.LogException(e);
                    if (EngineLoop.ThrowExceptions) throw;
                }
            }
        }
    }
}
