/*
 * An abstract named parameter; each subclass decides how to write itself to a given Animator.
 */
using UnityEngine;
namespace AnimatorUtills
{
	public abstract class AnimatorParameter
	{
		public string Name;

		public abstract void PushToAnimator(Animator animator);
	}
}
