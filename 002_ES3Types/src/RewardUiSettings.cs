using System.Collections.Generic;

using Sirenix.OdinInspector;

using UnityEngine;

[CreateAssetMenu(menuName = "Rewards/RewardUiSettings", fileName = "RewardUiSettings")]
public class RewardUiSettings : ScriptableObject
{
    [SerializeField]
	private List<RewardUiInfo> rewardUiInfos;

    /// <summary>
    /// Returns the sprite for a reward type, matched by its RewardTypes name; null when none is set.
    /// </summary>
    public Sprite GetSprite(string currencyType)
    {
        return rewardUiInfos.Find(x => x.RewardType == currencyType)?.RewardSprite;
    }

    [System.Serializable]
    private class RewardUiInfo
    {
        /// <summary>
        /// Stored as a string, but picked in the inspector from the RewardTypes names.
        /// </summary>
        [Enum(typeof(RewardTypes))]
		public string RewardType;
		public Sprite RewardSprite;
    }
}
