/*
 * Runs a UI marker from a start ratio toward 1 and back in an endless yoyo tween. On Stop, the
 * marker's ratio is turned into an action from the settings. Subclasses map ratios to a concrete
 * transform value through ApplyRatio and CurrentRatio. Show starts the run, Hide pauses it, and
 * Stop kills it before reading the result.
 */
using DG.Tweening;
using Obi;
using UnityEngine;

public abstract class SuccessfulActionUiController : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    protected RectTransform _movingTransform = default;

    [SerializeField]
    private SuccessfulActionSettings _settings = default;

    [SerializeField]
    private float _runSpeed = default;

    [SerializeField]
    private Ease _runEase = default;

    [SerializeField]
    private float _startRatio;

    [SerializeField]
    private bool _useRatioForResult;

    private Tweener _runTweener;

    protected abstract float CurrentRatio { get; }

    protected abstract float CurrentValue { get; set; }

    public float CurrentResult
    {
        // Gives either the normalized ratio or the raw position or angle, as the flag chooses.
        get => _useRatioForResult ? CurrentRatio : CurrentValue;
    }

    public virtual void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        Run();
    }

    public void Hide()
    {
        if (_runTweener != null)
            _runTweener.Pause();
    }

    public SuccessfulActionInfo Stop()
    {
        StopRunTweener();

        return _settings.TypeForRatio(CurrentRatio);
    }

    private void Run()
    {
        // A tween paused by Hide is dropped before a new run starts.
        StopRunTweener();

        ApplyRatio(_startRatio);

        // The getter reads CurrentRatio back from the transform, so the tween starts at the start
        // ratio applied above, and each yoyo leg returns there.
        _runTweener = DOTween.To(() => CurrentRatio, ApplyRatio, 1, _runSpeed).SetEase(_runEase).SetLoops(-1, LoopType.Yoyo);
    }

    private void StopRunTweener()
    {
        if (_runTweener != null)
        {
            _runTweener.Kill(false);
            _runTweener = null;
        }
    }

    protected abstract void ApplyRatio(float ratio);
}
