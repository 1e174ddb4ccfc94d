using UnityEngine;

public class StateMachineCustomBehaviour : StateMachineBehaviour
{
    // Raised when the state machine finishes evaluating this state
    public event System.Action OnStateExitEvent;

    // Raised when the state machine starts to evaluate this state
    public event System.Action<AnimatorStateInfo> OnStateEnterEvent;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only the state info is passed on, so subscribers cannot tell which layer or animator
        // raised it.
        OnStateEnterEvent?.Invoke(stateInfo);
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // No state info is passed here, so subscribers listening to several states cannot tell
        // which one ended.
        OnStateExitEvent?.Invoke();
    }
}
