/*
 * Writes named parameters onto Unity Animator components. Each subclass holds one value type and
 * pushes it with the matching Animator setter under its Name, and the helper applies one parameter
 * to every animator in a list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AnimatorUtills
{
    public class AnimatorHelper
    {
        public static void AnimatorsSet(List<Animator> animators, AnimatorParameter parameter)
        {
            // Each animator gets the same parameter in list order; an empty list does nothing.
            foreach (Animator animator in animators)
                parameter.PushToAnimator(animator);
        }
    }

    public class Bool : AnimatorParameter
    {
        public bool Value;

        public override void PushToAnimator(Animator animator)
        {
            animator.SetBool(Name, Value);
        }
    }

    public class Float : AnimatorParameter
    {
        public float Value;

        public override void PushToAnimator(Animator animator)
        {
            animator.SetFloat(Name, Value);
        }
    }

    public class Int : AnimatorParameter
    {
        public int Value;

        public override void PushToAnimator(Animator animator)
        {
            animator.SetInteger(Name, Value);
        }
    }

    public class Trigger : AnimatorParameter
    {
        /// <summary>
        /// Triggers carry no value, so only Name is passed.
        /// </summary>
        public override void PushToAnimator(Animator animator)
        {
            animator.SetTrigger(Name);
        }
    }
}
