using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;
public class DailyRewardGameDataSO : ScriptableObject, IInitable
{
	/// <summary>
	/// How many rewards make up one visible row in the popup.
	/// </summary>
	private const int amountRewardsInStack = 9;

	[SerializeField]
	private List<RewardSO> rewards;

	public List<RewardSO> Rewards
	{
		get
		{
			return null;
		}
	}

	public DailyRewardInfoStruct GetRewardForDay(int dayIndex)
	{
		return default(DailyRewardInfoStruct);
	}

	/// <summary>
	/// Builds the visible row for the given day index.
	/// </summary>
	public DailyRewardsStack GetCurrentRewardsStack(int currentDayIndex)
	{
		return default(DailyRewardsStack);
	}

	public void Initialize()
	{
	}
}
