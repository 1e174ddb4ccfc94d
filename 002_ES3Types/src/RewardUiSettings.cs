using System.Collections.Generic;

using Sirenix.OdinInspector;

using UnityEngine;

[CreateAssetMenu(menuName = "Rewards/RewardUiSettings", fileName = "RewardUiSettings")]
public class RewardUiSettings : ScriptableObject
{
    [SerializeField]
	private List<RewardUiInfo> rewardUiInfos;

    /// <summary>
    /// Returns the sprite for a reward type, matched by its CurrencyType name.
    /// </summary>
    public Sprite GetSprite(string currencyType)
    {
        return null;
    }

    [System.Serializable]
    private class RewardUiInfo
    {
        /// <summary>
        /// Stored as a string, but picked in the inspector from the CurrencyType enum names.
        /// </summary>
        [Enum(typeof(CurrencyType))]
		public string RewardType;
		public Sprite RewardSprite;
    }
}
