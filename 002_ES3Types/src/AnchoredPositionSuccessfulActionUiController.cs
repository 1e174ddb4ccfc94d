using UnityEngine;

/// <summary>
/// Moves the arrow along x. The ratio is the anchored x divided by the rect width cached in Create.
/// </summary>
public class AnchoredPositionSuccessfulActionUiController : SuccessfulActionUiController
{
    [SerializeField]
    protected RectTransform _arrowRootRect = default;

    private float _rootRectSize;

    protected override float CurrentRatio => CurrentValue / _rootRectSize;

    protected override float CurrentValue
    {
        get => _arrowRootRect.anchoredPosition.x;
        set => _arrowRootRect.anchoredPosition = new Vector2(value, _arrowRootRect.anchoredPosition.y);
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
