using System.Collections.Generic;

public struct DailyRewardsStack
{
	public List<DailyRewardInfoStruct> stack;

	/// <summary>
	/// Index into stack, not a day number, of the reward shown as current.
	/// </summary>
	public int currentRewardIndexInStack;

	public DailyRewardsStack(List<DailyRewardInfoStruct> stack, int currentRewardIndexInStack)
	{
		this.stack = stack;
		this.currentRewardIndexInStack = currentRewardIndexInStack;
	}
}
