/*
 * Base for lock screens whose Skip button is wired only while the screen is shown and ends the
 * game through GameManager.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LockScreenBase : ScreenBase
{
    [SerializeField] private Button _skipButton;
    // The lock's game-time display, one of the screen's components.
    [SerializeField] private TimerUiComponent _timerUiComponent;

    public override void Show()
    {
        base.Show();
        _skipButton.onClick.AddListener(OnSkipButtonClicked);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _skipButton.onClick.RemoveListener(OnSkipButtonClicked);
        base.Hide(data);
    }

    private void OnSkipButtonClicked()
    {
        // Skipping is reported as a lost game, not as a pass.
        GameManager.Instance.GameOver(false);
    }
}
