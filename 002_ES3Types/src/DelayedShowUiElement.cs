/*
 * Fades a CanvasGroup in or out with DOTween, optionally after a delay, and switches its
 * interactable and blocksRaycasts flags with the fade. Only one tween is kept at a time: each
 * visibility change kills the previous one. When both delay and duration are zero or less, the
 * change is applied in the same call without a tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class DelayedShowUiElement : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private bool _isAutomaticControl;
    [SerializeField, FormerlySerializedAs("_delayToShowButton")]
    private float _delayToShowButton;
    [SerializeField, FormerlySerializedAs("_durationToShowButton")]
    private float _durationToShowButton;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    private DG.Tweening.Tweener _showTweener;

    public float DurationToShowButton
    {
        get { return _durationToShowButton; }
    }

    public float DelayToShowButton
    {
        get { return _delayToShowButton; }
    }

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    /// <summary>
    /// The element starts hidden; under automatic control it fades in after its own delay.
    /// </summary>
    public void Show()
    {
        HideElement();
        // HideElement runs first with no delay, so the automatic fade always starts from alpha 0.
        if (_isAutomaticControl) ShowElement();
    }

    public void Hide()
    {
        // Hide only stops the tween, leaving alpha and interaction where the fade was cut off.
        StopTweeners();
    }

    public void ShowElement()
    {
        ShowElement(_delayToShowButton, _durationToShowButton);
    }

    public void ShowElement(float delay, float duration)
    {
        ChangeVisibility(true, delay, duration);
    }

    public void HideElement(float delay = 0f, float duration = 0f)
    {
        ChangeVisibility(false, delay, duration);
    }

    private void StopTweeners()
    {
        // Kill does not complete the tween, so its OnComplete does not run and interaction is not
        // switched.
        _showTweener?.Kill();
        _showTweener = null;
    }

    private void ChangeVisibility(bool isVisible, float delay, float duration)
    {
        StopTweeners();
        // A hidden element stops taking taps at once; a shown one takes them when its fade ends.
        if (!isVisible) SwitchInteraction(false);
        // Only both values at zero or below skip the tween. Delay 0.5 with duration 0 still
        // creates a tween, which jumps to the target after half a second.
        if (delay <= 0f && duration <= 0f)
        {
            _canvasGroup.alpha = isVisible ? 1f : 0f;
            SwitchInteraction(isVisible);
            return;
        }
        // The getter reads the current alpha, so a fade resumes from where a cut-off one stopped,
        // for example from 0.4.
        _showTweener = DOTween.To(() => _canvasGroup.alpha, alpha => _canvasGroup.alpha = alpha, isVisible ? 1f : 0f, duration).SetDelay(delay)
            .OnComplete(() => SwitchInteraction(isVisible));
    }

    private void SwitchInteraction(bool isActive)
    {
        _canvasGroup.interactable = isActive;
        _canvasGroup.blocksRaycasts = isActive;
    }

    private void OnValidate()
    {
        // In the editor, fills the CanvasGroup from this object when it was left empty.
        if (_canvasGroup == null) _canvasGroup = GetComponent<CanvasGroup>();
    }
}
