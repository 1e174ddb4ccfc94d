using UnityEngine;

/// <summary>
/// Moves the arrow along x over the root rect. The ratio is the arrow's anchored x divided by the
/// root rect width cached in Create.
/// </summary>
public class AnchoredPositionSuccessfulActionUiController : SuccessfulActionUiController
{
    [SerializeField]
    protected RectTransform _arrowRootRect = default;

    private float _rootRectSize;

    protected override float CurrentRatio => CurrentValue / _rootRectSize;

    protected override float CurrentValue
    {
        get => _movingTransform.anchoredPosition.x;
        set => _movingTransform.anchoredPosition = new Vector2(value, _movingTransform.anchoredPosition.y);
    }

    public override void Create()
    {
        base.Create();

        // The width is cached once. If it is zero, CurrentRatio comes out infinite or NaN.
        _rootRectSize = _arrowRootRect.rect.width;
    }

    protected override void ApplyRatio(float ratio)
    {
        CurrentValue = _rootRectSize * ratio;
    }
}
