/*
 * Adds a second button to the reward popup that scales in with the others and just closes the
 * popup.
 */
using Belnetor.ResourcesFramework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardPopupTwoButtons : RewardPopupBase
{

    [SerializeField]
    private Button additionalButton = default;

    public override void Show()
    {
        base.Show();

        additionalButton.transform.localScale = Vector3.zero;
        additionalButton.transform.DOScale(1f, disableDuration).SetEase(Ease.OutBack);

        EventManager.Add(additionalButton, () =>
               OnAdditionalButtonClicked()
        );
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        base.Hide(data);
    }

    /// <summary>
    /// Calls the virtual Hide, so subclass hide logic, such as collecting a chosen reward, still
    /// runs.
    /// </summary>
    private void OnAdditionalButtonClicked()
    {
        Hide();
    }
}
