using System;
using System.Collections.Generic;
using MonetizationFramework.SoundManager;
using UnityEngine;

public class AnimationSoundsEventHandler : AnimationEventHandler
{
    [Serializable]
    class EventInfo
    {
        /// <summary>
        /// Key given in the animation event
        /// </summary>
        public string Key;

        /// <summary>
        /// Name of the sound
        /// </summary>
        [Enum("Sound")] public string Sound;
    }

    /// <summary>
    /// Optional mappings of the found keys to sound names
    /// </summary>
    [SerializeField] List<EventInfo> _eventInfos;

    public override void OnEvent(string eventKey)
    {
        // Only the first entry whose Key matches is used. A null or empty list, or no match,
        // plays nothing.
        var info = _eventInfos?.Find(x => x.Key == eventKey);
        if (info != null)
        {
            SoundManager.Instance.PlaySfx(info.Sound);
        }
    }
}
