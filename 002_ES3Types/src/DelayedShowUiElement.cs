using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class DelayedShowUiElement : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private bool _isAutomaticControl;
    /// <summary>
    /// FormerlySerializedAs keeps values saved under this name if the field is later renamed.
    /// </summary>
    [SerializeField, FormerlySerializedAs("_delayToShowButton")]
    private float _delayToShowButton;
    [SerializeField, FormerlySerializedAs("_durationToShowButton")]
    private float _durationToShowButton;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    /// <summary>
    /// The tween handle is held in a field so a running fade can be reached later.
    /// </summary>
    private DG.Tweening.Tweener _showTweener;

    public float DurationToShowButton
    {
        get { return default(float); }
    }

    public float DelayToShowButton
    {
        get { return default(float); }
    }

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void ShowElement()
    {
    }

    public void ShowElement(float delay, float duration)
    {
    }

    /// <summary>
    /// Both arguments are optional and default to zero delay and zero duration.
    /// </summary>
    public void HideElement(float delay = 0f, float duration = 0f)
    {
    }

    private void StopTweeners()
    {
    }

    private void ChangeVisibility(bool isVisible, float delay, float duration)
    {
    }

    private void OnValidate()
    {
    }
}
