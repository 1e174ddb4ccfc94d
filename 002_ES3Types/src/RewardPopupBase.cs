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

    /// <summary>
    /// Seconds the buttons and header take to scale in.
    /// </summary>
    [SerializeField]
    protected float disableDuration = default;

    protected RewardSO mainReward;

    public override void Initialize(ScreenBaseShowInfo data)
    {
        base.Initialize(data);
        // The cast throws if data is not a RewardPopupShowInfo.
        mainReward = ((RewardPopupShowInfo)data).mainReward;

        mainRewardImage.sprite = mainReward.Icon;
        // With formatting off the raw text is shown as is; with it on, Show later animates the
        // count.
        Array.ForEach(mainRewardTexts, x => x.text = shouldFormatMainRewardText ? string.Format(mainRewardText, mainReward.Count) : mainRewardText);

        if (mainReward.Type == RewardTypes.Chest)
        {
            // RewardClaimed is set as the chest callback before the claim button is hooked up.
            (mainReward as ChestReward).ChestOpenCallback = RewardClaimed;

            EventManager.Add(mainClaimButton, () => (mainReward as ChestReward).OpenChest());
        }
        else EventManager.Add(mainClaimButton, () => OnMainButtonClicked());
    }

    public override void Show()
    {
        base.Show();

        if (shouldFormatMainRewardText)
        {
            // Counts from 0 up to mainReward.Count over one second and rewrites every text each
            // step, e.g. 0 to 50.
            var value = default(int);

            DOTween.To(() => value, x => { value = x; Array.ForEach(mainRewardTexts, txt => txt.text = string.Format(mainRewardText, x)); },
                mainReward.Count, 1f);
        }

        // The button starts at zero scale so it grows in over disableDuration.
        mainClaimButton.transform.localScale = Vector3.zero;
        mainClaimButton.transform.DOScale(1f, disableDuration).SetEase(Ease.OutBack);

        // headerText is optional, so its pop-in runs only when it is assigned.
        if (headerText != null)
        {
            headerText.transform.localScale = Vector3.zero;
            headerText.transform.DOScale(1f, disableDuration).SetEase(Ease.OutBack);
        }
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        base.Hide(data);
    }

    /// <summary>
    /// Claims the reward, then hides the popup.
    /// </summary>
    protected void OnMainButtonClicked()
    {
        mainReward.Collect();
        Hide();
    }

    /// <summary>
    /// The chest callback: the opened chest has collected its reward, so the popup closes.
    /// </summary>
    protected void RewardClaimed()
    {
        Hide();
    }
}
