/*
 * Fades a claim button in through its canvas group and binds one click callback at a time. Show
 * stops any running fade, replaces the button's listeners, sets the label and keeps the button
 * non-interactable until the alpha tween reaches 1 over buttonShowDuration. Hide stops the fade
 * and drops alpha to 0 at once. SimulateClick fires whatever listener Show registered.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ClaimRewardButton : MonoBehaviour
{
    [SerializeField]
    private Button claimButton;
    [SerializeField]
    private Transform currencySpawnPoint;
    [SerializeField]
    private float delayToShowButton;
    [SerializeField]
    private float buttonShowDuration;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Text text;

    private List<UnityAction> clickCallbacks;
    private Tweener activeTweener;
    private Coroutine delayCoroutine;

    public Transform CurrencyPoint => currencySpawnPoint;

    public void Show(UnityAction clickCallback, string buttonText)
    {
        StopAll();
        text.text = buttonText;
        // Clearing first keeps repeated Show calls from stacking callbacks; with a null callback
        // the button ends up with no runtime listener.
        claimButton.onClick.RemoveAllListeners();
        if (clickCallback != null)
        {
            claimButton.onClick.AddListener(clickCallback);
        }
        // Clicks are ignored until the fade finishes, when OnComplete re-enables the button.
        claimButton.interactable = false;
        activeTweener = DOTween.To(() => canvasGroup.alpha, val => canvasGroup.alpha = val, 1f, buttonShowDuration).OnComplete(() =>
        {
            claimButton.interactable = true;
        });
    }

    public void Hide()
    {
        StopAll();
        canvasGroup.alpha = 0;
    }

    /// <summary>
    /// Simulate click
    /// </summary>
    public void SimulateClick()
    {
        claimButton.onClick?.Invoke();
    }

    /// <summary>
    /// StopAll tweens
    /// </summary>
    private void StopAll()
    {
        // Kill does not complete the tween, so OnComplete is skipped and an interrupted fade
        // leaves the button non-interactable.
        activeTweener?.Kill();
    }

    private void OnValidate()
    {
        OnValidateExtensions.Validate(this, nameof(currencySpawnPoint));
    }
}
