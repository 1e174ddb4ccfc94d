/*
 * Draws progress as an Image fill: ApplyProgress sets the fill at once, while ApplyNextValue
 * tweens it after fillDelay over fillDuration and then runs the callback. Both first stop any
 * running tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public abstract class ProgressBarController : ProgressController
{
    [SerializeField]
    private Image resultProgress;

    [SerializeField]
    private float fillDelay;

    [SerializeField]
    private float fillDuration;

    private Tweener currentTween;
    private Coroutine currentDelayCoroutine;

    protected override void ApplyNextValue(float nextProgressValue, Action applyCallback)
    {
        StopAll();

        // Each tween step clamps the fill to the range 0 to 1.
        currentTween = DOTween
            .To(() => resultProgress.fillAmount,
                val => resultProgress.fillAmount = Mathf.Clamp01(val), nextProgressValue, fillDuration)
            .SetDelay(fillDelay)
            .SetTarget(this)
            .SetEase(Ease.InOutQuad)
            .OnComplete(() =>
            {
                // This runs only on completion, so a tween killed by StopAll drops its callback.
                applyCallback?.Invoke();
                currentTween = null;
            });
    }

    protected override void ApplyProgress(float value)
    {
        StopAll();
        resultProgress.fillAmount = Mathf.Clamp01(value);
    }

    private void StopAll()
    {
        if (currentTween != null)
            currentTween.Kill();
        else
        {
            if (currentDelayCoroutine == null)
                return;
            StopCoroutine(currentDelayCoroutine);
        }
    }
}
