/*
 * Passes each animation event key to every handler in its array, in array order, so one event can
 * drive several handlers.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationGroupEventHandler : AnimationEventHandler
{
    [SerializeField]
    private AnimationEventHandler[] _handlers;

    public override void OnEvent(string eventKey)
    {
        foreach (AnimationEventHandler handler in _handlers)
            handler.OnEvent(eventKey);
    }
}
