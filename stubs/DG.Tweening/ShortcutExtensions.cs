// Stand-in for DOTween's Transform shortcuts (DOMove, DOScale, DORotate, DOJump, DOPath...) and DOKill.
// Each shortcut tween has the transform as its target, so DOKill and DOTween.Kill find it.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360 and LocalAxisAdd, with FastBeyond360 placed
    /// before WorldAxisAdd; this stub has only these two modes, so WorldAxisAdd's number differs
    /// from DOTween's.
    /// </summary>
    public enum RotateMode { Fast, WorldAxisAdd }

    /// <summary>
    /// DOTween's PathType also offers curved paths such as CatmullRom; only Linear exists here.
    /// </summary>
    public enum PathType { Linear }

    public static class ShortcutExtensions
    {
        private static T On<T>(T tween, Transform target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        private static Tweener Vector(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            On(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped), target);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        // Fast: the shortest way to the end rotation. WorldAxisAdd: endValue is added as a rotation about the world axes.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.WorldAxisAdd)
                return On(new ValueTweener<Quaternion>(() => target.rotation, v => target.rotation = v, Quaternion.identity, duration,
                    (start, _, t) => Quaternion.Euler(endValue * t) * start), target);
            return target.DORotateQuaternion(Quaternion.Euler(endValue), duration);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            On(new ValueTweener<Quaternion>(() => target.rotation, v => target.rotation = v, endValue, duration, Quaternion.LerpUnclamped), target);

        // Moves to endValue in numJumps parabolic hops of height jumpPower.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            var jump = new ValueTweener<Vector3>(() => target.position, v => target.position = v, endValue, duration, (a, b, t) =>
            {
                float hop = t * jumps - MathF.Floor(t * jumps);
                return Vector3.LerpUnclamped(a, b, t) + Vector3.up * (jumpPower * 4f * hop * (1f - hop));
            });
            jump.ease = Ease.Linear;
            return On(new Sequence().Append(jump), target);
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear) =>
            On(new PathTweener(target, path, duration), target);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
