/*
 * Revive prompt with a countdown. Show attaches the two button handlers and starts a DOTween that
 * counts the displayed number down to zero over _timeToAutoHidePopup seconds. If it runs out, the
 * finish screen is shown as a loss. Either button stops the countdown and passes the player's
 * choice to the callback from the show data. Hide detaches the handlers and kills the tween.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ReviveScreenShowInfo : ScreenBaseShowInfo
{
    public Action<bool> Callback;
}

public class ReviveScreen : ScreenBase
{
    [SerializeField] private Button _reviveButton;
    [SerializeField] private Button _skipButton;
    [SerializeField] private float _timeToAutoHidePopup;
    [SerializeField] private Text _timerText;

    private Tweener _autoHideTweener;
    private int _timerValue;

    /// <summary>
    /// The setter refreshes the label, so every value the tween writes shows at once.
    /// </summary>
    private int TimerValue
    {
        get { return _timerValue; }
        set
        {
            _timerValue = value;
            _timerText.text = _timerValue.ToString();
        }
    }

    /// <summary>
    /// The countdown starts from the whole seconds of _timeToAutoHidePopup.
    /// </summary>
    public override void Show()
    {
        base.Show();
        _reviveButton.onClick.AddListener(OnReviveClicked);
        _skipButton.onClick.AddListener(OnSkipClicked);
        TimerValue = (int) _timeToAutoHidePopup;
        SwitchCounterActivity(true);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _reviveButton.onClick.RemoveListener(OnReviveClicked);
        _skipButton.onClick.RemoveListener(OnSkipClicked);
        SwitchCounterActivity(false);
        base.Hide(data);
    }


    private void StartTweeners()
    {
        // The tween interpolates from the current whole seconds down to 0 over the full float
        // duration, truncating each step. With 3.7 seconds the label starts at 3, drops to 2
        // almost at once and reaches 0 when the 3.7 seconds end.
        _autoHideTweener = DOTween.To(() => _timerValue,
                val => TimerValue = (int) val,
                0,
                _timeToAutoHidePopup)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                GameManager.Instance.ShowFinishScreen(FinishStatuses.Lose);
            });
    }

    private void StopTweeners()
    {
        _autoHideTweener.Kill();
    }

    private void SwitchCounterActivity(bool isActive)
    {
        if (isActive)
        {
            StartTweeners();
        }
        else
        {
            StopTweeners();
        }
    }

    private void OnSkipClicked()
    {
        SwitchCounterActivity(false);
        InvokeCallback(false);
    }

    private void OnReviveClicked()
    {
        SwitchCounterActivity(false);
        InvokeCallback(true);
    }

    /// <summary>
    /// The null-conditional calls make a missing show info or callback a no-op. The screen is not
    /// hidden here.
    /// </summary>
    private void InvokeCallback(bool isSuccess)
    {
        (showData as ReviveScreenShowInfo)?.Callback?.Invoke(isSuccess);
    }
}
