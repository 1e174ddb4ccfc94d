/*
 * Lose screen that plays a sound on Show, wires the Next button and advances a show-once tutorial
 * step; Hide undoes both before the base hide.
 */
using MonetizationFramework.SoundManager;
using UnityEngine;
using UnityEngine.UI;

public class FinishLoseScreen : ScreenBase
{
    [SerializeField] private Button _nextButton;
    [SerializeField] private string _showSound;

    public override void Show()
    {
        base.Show();
        SoundManager.Instance.PlaySfx(_showSound);
        // Added on each Show and removed in Hide; without the removal a second Show would leave
        // two handlers, and one click would run the next level twice.
        _nextButton.onClick.AddListener(OnNextButtonClicked);
        TutorialCtrl.Instance.ShowNextShowOnceStep();
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _nextButton.onClick.RemoveListener(OnNextButtonClicked);
        TutorialCtrl.Instance.HideNextShowOnceStep();
        base.Hide(data);
    }

    private void OnNextButtonClicked()
    {
        GameManager.Instance.ShowNextLevel();
        // The next level is requested before the interstitial.
        AdvertisementManager.Instance.ShowInterstitial();
    }
}
