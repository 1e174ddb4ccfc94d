using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Reward asset listing candidate rewards for a chest; every property currently returns a default
/// and Collect does nothing.
/// </summary>
public class ChestReward : RewardSO
{
	[SerializeField]
	private List<RewardSO> _availableRewards;

	[SerializeField]
	private Sprite _chestSprite;

	private RewardSO _reward;

	public RewardSO Reward => null;

	public override bool CanCollect => false;

	public override float RewardWeight => 0f;

	public override string RewardType => null;

	public override Sprite Sprite => null;

	public override string Text => null;

	public override void Collect()
	{
	}
}
