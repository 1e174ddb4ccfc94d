using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Belnetor.ResourcesFramework;
using System;
using DG.Tweening;

/// <summary>
/// Popup for one reward. Chest rewards open the chest on claim; other rewards just hide the popup.
/// </summary>
public class RewardPopupBase : PopupBase
{
    [SerializeField]
    protected Button mainClaimButton = default;

    [SerializeField]
    protected Image mainRewardImage = default;

    [SerializeField]
    protected Text[] mainRewardTexts = default;

    [SerializeField]
    protected Text headerText = default;

    [SerializeField]
    protected string mainRewardText = default;

    [SerializeField]
    protected bool shouldFormatMainRewardText = default;

    protected RewardSO mainReward;

    public override void Initialize(ScreenBaseShowInfo data)
    {
        // The cast throws if data is not a RewardScreenShowInfo.
        mainReward = (RewardScreenShowInfo)data;

        mainRewardImage.sprite = mainReward.Icon;
        // With formatting off the raw text is shown as is; with it on, Show later animates the
        // count.
        mainRewardTexts.For(x => x.text = shouldFormatMainRewardText ? mainRewardText.MyFormatReward(mainReward.Count) : mainRewardText);

        if (mainReward.Type == RewardType.Chest)
        {
            // RewardClaimed is set as the chest callback before the claim button is hooked up.
            mainReward.ChestOpenCallback = RewardClaimed;

            EventManager.Add(mainClaimButton, () => (mainReward as ChestRewardSO).OpenChest());
        }
        else EventManager.Add(mainClaimButton, () => OnMainButtonClicked());
    }

    public override void Show()
    {
        shouldFormatMainRewardText.Then(() =>
        {
            // Counts from 0 up to mainReward.Count over one second and rewrites every text each
            // step, e.g. 0 to 50.
            var value = default(int);

            DOTween.To(() => value, x => { value = x; mainRewardTexts.For(txt => txt.text = mainRewardText.MyFormatReward(x)); },
                mainReward.Count, 1f);
        });

        // ResetTo(0) starts the button at zero scale so it grows in over disableDuration.
        mainClaimButton.transform.DOScale(1f, disableDuration).ResetTo(0f).SetEaseInertiaScaleOut();

        // headerText is optional, so its pop-in runs only when it is assigned.
        if (headerText != null)
            headerText.transform.DOScale(1f, disableDuration).ResetTo(0f).SetEaseInertiaScaleOut();

        EventManager.Add(mainClaimButton, () => OnMainButtonClicked());
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        base.Hide();
    }

    protected void OnMainButtonClicked()
    {
        Hide();
    }

    protected void RewardClaimed()
    {
    }
}
