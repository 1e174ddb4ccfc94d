/*
 * Maps animation event keys to inspector-set effect spawners and spawns the effect whose key
 * matches the incoming event.
 */
using System;
using System.Collections.Generic;
using Sirenix.Utilities;
using UnityEngine;

public class AnimationEffectEventHandler : AnimationEventHandler
{
    [SerializeField]
    private List<EventInfo> _eventInfos;
    
    public override void OnEvent(string eventKey)
    {
        // The first matching entry wins, and an unknown key spawns nothing.
        EventInfo info = _eventInfos.Find(x => x.Key == eventKey);
        if (info != null)
            info.Effect.Spawn();
    }

    [Serializable]
    private class EventInfo
    {
        public string Key;
        public EffectSpawner Effect;
    }
}
