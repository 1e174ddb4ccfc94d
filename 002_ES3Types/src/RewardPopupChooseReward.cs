using Belnetor.ResourcesFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the player stop a choose panel to pick a reward. Chest rewards skip the panel.
/// </summary>
public class RewardPopupChooseReward : RewardPopupTwoButtons
{
    [SerializeField]
    private ChooseRewardPanelBase chooseRewardPanelBase = default;

    public override void Initialize(ScreenBaseShowInfo data)
    {
        base.Initialize(data);

        if (mainReward.Type == RewardType.Chest)
        {
            chooseRewardPanelBase.gameObject.SetActive(false);

            mainRewardImage.gameObject.SetActive(true);

            mainRewardTexts.For(x => x.gameObject.SetActive(true));

            // Chest popups keep the claim button disabled.
            mainClaimButton.interactable = false;
        }
        else
        {
            // A non-chest reward is passed as RewardParentSO; the as-cast gives null for any other
            // type.
            chooseRewardPanelBase.Initialize(mainReward as RewardParentSO);

            mainRewardImage.gameObject.SetActive(false);

            mainClaimButton.interactable = true;
        }
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        if (mainReward.Type == RewardType.Chest)
            mainRewardTexts.For(x => x.transform.DOScale(0f, disableDuration));
        else
        {
            // Stopping the panel fixes the pick. A null pick claims nothing, and the claim runs
            // before base Hide.
            var reward = chooseRewardPanelBase.Stop();

            if (reward != null)
                reward.Details.Reward.Claim();
        }

        base.Hide(data);
    }
}
