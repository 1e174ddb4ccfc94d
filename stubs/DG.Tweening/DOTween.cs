// Stand-in for DOTween's entry points (DOTween, DOVirtual), its getter/setter delegates and the
// settings/control extension methods the game chains on tweens.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static float LerpFloat(float a, float b, float t) => a + (b - a) * t;
        internal static int LerpInt(int a, int b, float t) => (int)Math.Round(a + (b - a) * (double)t);

        /// <summary>
        /// DOTween offers To for many value types, such as vectors and colours; this stub has only
        /// the float and int overloads below.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new ValueTweener<float>(getter.Invoke, setter.Invoke, endValue, duration, LerpFloat);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            new ValueTweener<int>(getter.Invoke, setter.Invoke, endValue, duration, LerpInt);

        public static Sequence Sequence() => new Sequence();

        // Kills the top-level tweens whose target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false) => TweenManager.Kill(targetOrId, complete);
    }

    /// <summary>
    /// DOTween's DOVirtual has more members, such as Float and EasedValue; this stub has only
    /// DelayedCall and Int.
    /// </summary>
    public static class DOVirtual
    {
        // Calls back after delay seconds, on unscaled time unless ignoreTimeScale is false.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = new Sequence();
            s.AppendInterval(delay);
            s.InsertCallback(s.duration, callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }

        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate) =>
            new ValueTweener<int>(() => from, v => onVirtualUpdate?.Invoke(v), to, duration, DOTween.LerpInt);
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.customEase = null;
            return t;
        }

        // loops -1 repeats forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.owner != null) return t;
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.owner == null) t.delay = Mathf.Max(0f, delay);
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        // true: the tween runs on unscaled time, ignoring Time.timeScale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            if (t.active && !t.startupDone) t.SwapToFrom();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypointChange = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Like DOTween, a null tween is ignored.
        public static void Kill(this Tween t, bool complete = false) => t?.KillTween(complete);

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && t.owner == null && !t.IsComplete()) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active && t.owner == null) t.isPlaying = false;
            return t;
        }
    }
}
