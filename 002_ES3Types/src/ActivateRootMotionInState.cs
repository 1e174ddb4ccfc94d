/*
 * Turns the Animator's root motion on while the state it is attached to plays, and off again when
 * that state exits.
 */
using UnityEngine;

public class ActivateRootMotionInState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.applyRootMotion = true;
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => animator.applyRootMotion = false;
}
