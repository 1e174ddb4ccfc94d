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
			return rewards;
		}
	}

	public DailyRewardInfoStruct GetRewardForDay(int dayIndex)
	{
		return new DailyRewardInfoStruct(rewards[dayIndex], dayIndex);
	}

	/// <summary>
	/// Builds the visible row for the given day index: the row of amountRewardsInStack days that
	/// holds it.
	/// </summary>
	public DailyRewardsStack GetCurrentRewardsStack(int currentDayIndex)
	{
		int firstDayIndex = currentDayIndex / amountRewardsInStack * amountRewardsInStack;
		var stack = new List<DailyRewardInfoStruct>();
		for (int i = firstDayIndex; i < firstDayIndex + amountRewardsInStack && i < rewards.Count; i++)
			stack.Add(GetRewardForDay(i));
		return new DailyRewardsStack(stack, currentDayIndex - firstDayIndex);
	}

	public void Initialize()
	{
	}
}
