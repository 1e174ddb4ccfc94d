/*
 * Turns animation event keys into other event keys and sends them through the shared events
 * manager instance.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

public class AnimationKeysEventHandler : AnimationEventHandler
{
    [SerializeField]
    private List<EventInfo> _infos;

    public override void OnEvent(string eventKey)
    {
        // The first entry whose Key matches wins; an unknown key sends nothing.
        EventInfo info = _infos.Find(x => x.Key == eventKey);
        if (info != null)
            EventsManager.Instance.Send(info.EventKey);
    }

    [Serializable]
    private class EventInfo
    {
        public string Key;
        public string EventKey;
    }
}
