// Stand-in for the DOTween members that need engine module types written by other stand-ins: the
// AnimationCurve ease.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class TweenSettingsExtensions
    {
        // The curve is read over 0..1 (time fraction to eased fraction); a missing curve keeps the current ease.
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (animCurve != null) t.customEase = animCurve.Evaluate;
            return t;
        }
    }
}
