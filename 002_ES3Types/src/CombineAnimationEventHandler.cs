/*
 * Forwards each animation event key to every handler in a serialized list, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombineAnimationEventHandler : AnimationEventHandler
{
    [SerializeField] List<AnimationEventHandler> _eventHandlers;

    public override void OnEvent(string eventKey)
    {
        // A null list makes the event a no-op.
        if (_eventHandlers == null)
            return;

        _eventHandlers.ForEach(x => x.OnEvent(eventKey));
    }
}
