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

        if (mainReward.Type == RewardTypes.Chest)
        {
            chooseRewardPanelBase.gameObject.SetActive(false);

            mainRewardImage.gameObject.SetActive(true);

            System.Array.ForEach(mainRewardTexts, x => x.gameObject.SetActive(true));

            // Chest popups keep the claim button disabled.
            mainClaimButton.interactable = false;
        }
        else
        {
            // The panel offers the main reward as the special one beside the default reward.
            chooseRewardPanelBase.gameObject.SetActive(true);
            chooseRewardPanelBase.Show(mainReward, ((RewardPopupChooseRewardInfo)data).defaultReward);
            // The claim button only closes the popup; the hide claims the picked reward.
            EventManager.Add(mainClaimButton, () => Hide());

            mainRewardImage.gameObject.SetActive(false);

            mainClaimButton.interactable = true;
        }
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        // The hide at creation comes before any reward is set.
        if (mainReward == null) { }
        else if (mainReward.Type == RewardTypes.Chest)
            System.Array.ForEach(mainRewardTexts, x => x.transform.DOScale(0f, disableDuration));
        else
        {
            // Stopping the panel fixes the pick. A null pick claims nothing, and the claim runs
            // before base Hide.
            var reward = chooseRewardPanelBase.Stop();

            if (reward != null)
                reward.Collect();
        }

        base.Hide(data);
    }
}
