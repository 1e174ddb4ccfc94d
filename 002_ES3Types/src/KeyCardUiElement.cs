/*
 * Shows one key card's sprite and its held and needed counts, and animates the card. Each text
 * update starts a scale bounce. Shake sets an Animator bool, which stays on until the
 * GameCardShakeEnded event arrives through EventsManager. The card then returns to idle with one
 * more bounce. Each element subscribes in Initialize and unsubscribes in OnDestroy, so the event
 * reaches every card at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class KeyCardUiElement : MonoBehaviour, IEventHandler
{
    private static readonly int ShakeParameterId;

    [SerializeField] private Image _cardImage;

    [SerializeField] private Text _cardCountText;

    [SerializeField] private string _cardTextFormat;

    [SerializeField] private KeyCardsSettings _keyCardsSettings;

    [SerializeField] private Animator _animator;

    [SerializeField] private Transform _targetBouncePoint;

    [SerializeField] private float _bounceScaleValue;

    [SerializeField] private float _bounceDuration;

    [SerializeField] private AnimationCurve _bounceCurve;

    private KeyCardInfo _currentInfo;

    private bool _isShaking;

    private Tweener _scaleTargetTween;

    static KeyCardUiElement()
    {
        // Hashing the parameter name once per type lets every SetBool call use the cheaper int
        // overload.
        ShakeParameterId = Animator.StringToHash("Shake");
    }

    public void Initialize(KeyCardType type)
    {
        _currentInfo = _keyCardsSettings.GetKeyCardInfo(type);
        _cardImage.sprite = _currentInfo.CardSprite;
        EventsManager.Instance.Subscribe(EventKeys.GameCardShakeEnded, this);
    }

    private void OnDestroy()
    {
        EventsManager.Instance.Unsubscribe(EventKeys.GameCardShakeEnded, this);
    }

    /// <summary>
    /// Shows have/need through _cardTextFormat ({0} held, {1} needed) and bounces the card.
    /// </summary>
    public void SetText(Pair<int, int> pair)
    {
        _cardCountText.text = string.Format(_cardTextFormat, pair.Item1, pair.Item2);
        Bounce();
    }

    private void Bounce()
    {
        // Kills the running tween and resets scale to 1, so rapid updates restart the bounce from
        // rest instead of compounding it.
        _scaleTargetTween?.Kill();
        _targetBouncePoint.localScale = Vector3.one;
        _scaleTargetTween = _targetBouncePoint.DOScale(_bounceScaleValue, _bounceDuration)
            .SetEase(_bounceCurve);
    }

    public void Shake()
    {
        _isShaking = true;
        SwitchShaking(true);
    }

    /// <summary>
    /// The shake animation reports its end; only a shaking card stops.
    /// </summary>
    public void OnEvent(string eventKey, params object[] pars)
    {
        // Every subscribed card gets the same shake-ended event, and _isShaking makes only the
        // card that was shaking react to it.
        if (eventKey != EventKeys.GameCardShakeEnded || !_isShaking) return;
        _isShaking = false;
        SwitchShaking(false);
    }

    private void SwitchShaking(bool isShake)
    {
        _animator.SetBool(ShakeParameterId, isShake);

        // Stopping a shake also bounces the card, which draws attention back to its count.
        if (!isShake) Bounce();
    }
}
