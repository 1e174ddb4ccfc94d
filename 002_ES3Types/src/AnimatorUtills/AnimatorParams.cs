using System.Collections.Generic;
using UnityEngine;

namespace AnimatorUtills
{
    public class AnimatorHelper
    {
        public static void AnimatorsSet(List<Animator> animators, AnimatorParameter parameter)
        {
        }
    }

    /// <summary>
    /// Bool, Float and Int each carry the value to push. Trigger carries no value.
    /// </summary>
    public class Bool : AnimatorParameter
    {
        public bool Value;

        public override void PushToAnimator(Animator animator)
        {
        }
    }

    public class Float : AnimatorParameter
    {
        public float Value;

        public override void PushToAnimator(Animator animator)
        {
        }
    }

    public class Int : AnimatorParameter
    {
        public int Value;

        public override void PushToAnimator(Animator animator)
        {
        }
    }

    /// <summary>
    /// Trigger has no Value field because triggers hold no value.
    /// </summary>
    public class Trigger : AnimatorParameter
    {
        public override void PushToAnimator(Animator animator)
        {
        }
    }
}
