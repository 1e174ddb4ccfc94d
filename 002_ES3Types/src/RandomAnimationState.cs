/*
 * Sets a random variant index in the Animator's IdWeapon integer each time the attached state is
 * entered.
 */
using UnityEngine;

public class RandomAnimationState : StateMachineBehaviour
{
    /// <summary>
    /// The hash is computed once, so no string lookup happens on each state entry.
    /// </summary>
    private static readonly int IdWeapon = Animator.StringToHash("IdWeapon");

    [SerializeField] private int _countAnimations;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The int overload excludes the maximum, so with _countAnimations 3 the result is 0, 1 or
        // 2.
        int randomState = Random.Range(0, _countAnimations);
        animator.SetInteger(IdWeapon, randomState);
    }
}
