using DG.Tweening;
using MyScripts.Lock;
using MyScripts.Sound;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LockScreenBase : ScreenBase
{
    [SerializeField] private Button _skipButton;

    public override void Show()
    {
        base.Show();
        // Paired with the removal in Hide so reopening adds no duplicate listener.
        _skipButton.onClick.AddListener(OnSkipButtonClicked);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _skipButton.onClick.RemoveListener(OnSkipButtonClicked);
        // data is not passed on, so the base always receives null.
        base.Hide();
    }

    private void OnSkipButtonClicked()
    {
        // Skipping counts as a lost game.
        GameEvents.GameOverInvoke(false);
    }
}
