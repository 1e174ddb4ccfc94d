using System;
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Reward asset listing candidate rewards for a chest; collecting it draws one of them and
/// collects that. OpenChest does the same and then calls ChestOpenCallback.
/// </summary>
public class ChestReward : RewardSO
{
	[SerializeField]
	private List<RewardSO> _availableRewards;

	[SerializeField]
	private Sprite _chestSprite;

	private RewardSO _reward;

	public Action ChestOpenCallback;

	/// <summary>
	/// The reward drawn by the last opening; null before the chest is opened.
	/// </summary>
	public RewardSO Reward => _reward;

	public override bool CanCollect => _availableRewards.Count > 0;

	public override float RewardWeight => 1f;

	public override string RewardType => RewardTypes.Chest;

	public override Sprite Sprite => _chestSprite;

	public override string Text => _reward != null ? _reward.Text : string.Empty;

	public override void Collect()
	{
		_reward = _availableRewards[UnityEngine.Random.Range(0, _availableRewards.Count)];
		_reward.Collect();
	}

	public void OpenChest()
	{
		Collect();
		ChestOpenCallback?.Invoke();
	}
}
