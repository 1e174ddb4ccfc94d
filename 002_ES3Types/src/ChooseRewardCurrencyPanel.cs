/*
 * A reward choice panel that also fills a reward element with the special reward on each Show.
 */
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChooseRewardCurrencyPanel : ChooseRewardPanelBase {
	public override void Show(RewardSO specialReward, RewardSO defaultReward) {
		base.Show(specialReward, defaultReward);
		rewardElement.Initialize(specialReward);
    }
	
	[SerializeField]
    private RewardUIElement rewardElement;
}
