/*
 * Adds a default reward to the inherited main reward and header text.
 */
using Belnetor.ResourcesFramework;

public class RewardPopupChooseRewardInfo : RewardPopupShowInfo
{
	public RewardSO defaultReward;

	public RewardPopupChooseRewardInfo()
	{
	}
}
