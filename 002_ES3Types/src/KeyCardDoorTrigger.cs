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
    /// Opens only when the level holds every condition's count of cards; a missing card is
    /// reported by the level.
    /// </summary>
    protected override bool CanOpen
    {
        get
        {
            foreach (OpenKeyCardInfo condition in _openConditions)
            {
                if (!CommonLevelsManager.Instance.CurrentLevel.HasKeyCards(condition.Type, condition.Count))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
