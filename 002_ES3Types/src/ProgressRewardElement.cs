using Belnetor.ResourcesFramework;
using UnityEngine;

public class ProgressRewardElement : ProgressRewardElementBase
{
	[SerializeField]
	private Belnetor.ResourcesFramework.RewardSO reward;

	public override void GetReward()
	{
		// Grants the pack configured on the reward asset.
		InstanceManager.SharedInstance.ResourceManager.AddReward(reward.rewardPack);
	}
}
