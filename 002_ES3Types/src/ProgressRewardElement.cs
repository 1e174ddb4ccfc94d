/*
 * Reward element whose GetReward collects the RewardSO assigned in the inspector.
 */
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ProgressRewardElement : ProgressRewardElementBase
{
	[SerializeField]
	private Belnetor.ResourcesFramework.RewardSO reward;

	public override void GetReward()
	{
		reward.Collect();
	}
}
