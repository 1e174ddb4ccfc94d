/*
 * A reward-choice screen that, after the base screen show, hands its panel the special and default
 * rewards; Hide only forwards to the base screen.
 */
using Belnetor.ResourcesFramework;
using UnityEngine.Events;
using UnityEngine;

public class ExampleChooseRewardScreen : MonetizationBaseScreen
{
    [SerializeField]
    private ChooseRewardPanelBase chooseRewardPanelBase;
    [SerializeField]
    private RewardSO defaultReward;
    [SerializeField]
    private RewardSO specialReward;

    /// <summary>
    /// Base show runs before the panel is given the rewards.
    /// </summary>
    public override void Show()
    {
        base.Show();

        // Special reward goes first, default second, matching the panel's parameter order.
        chooseRewardPanelBase.Show(specialReward, defaultReward);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        base.Hide(data);
    }
}
