/*
 * Adds a main reward and header text to the base screen show data.
 */
using Belnetor.ResourcesFramework;

public class RewardPopupShowInfo : ScreenBaseShowInfo
{
	public RewardSO mainReward;

	public string headerText;

	public RewardPopupShowInfo()
	{
	}
}
