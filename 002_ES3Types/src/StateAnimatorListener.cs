/*
 * Sends the configured key through EventsManager each time the animator leaves the state this
 * behaviour sits on.
 */
using System;
using UnityEngine;

public class StateAnimatorListener : StateMachineBehaviour
{
    [SerializeField, Enum(typeof(EventKeys))] private string exitKey;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) =>
        EventsManager.Instance.Send(exitKey);
}
