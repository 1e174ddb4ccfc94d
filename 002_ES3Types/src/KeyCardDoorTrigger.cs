using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyCardDoorTrigger : OpenDoorTrigger
{
    [Serializable]
    private struct OpenKeyCardInfo
    {
        public KeyCardType Type;
        public int Count;
    }

    [SerializeField]
    private List<OpenKeyCardInfo> _openConditions;

    /// <summary>
    /// Always true, so _openConditions have no effect on opening.
    /// </summary>
    protected override bool CanOpen
    {
        get
        {
            return true;
        }
    }
}
