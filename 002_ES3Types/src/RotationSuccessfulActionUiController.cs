/*
 * Swings the arrow by its z euler angle, mapping ratio 0 to the minimum angle and each step of
 * ratio to a share of Difference.
 */
using UnityEngine;

public class RotationSuccessfulActionUiController : SuccessfulActionUiController
{
    [SerializeField]
    private MinMaxFloat _angles = default;

    protected override float CurrentRatio =>
        (CurrentValue - _angles.Min) / _angles.Difference;

    protected override float CurrentValue
    {
        get => _movingTransform.eulerAngles.z;
        set => _movingTransform.eulerAngles = new Vector3(_movingTransform.eulerAngles.x, _movingTransform.eulerAngles.y, value);
    }

    /// <summary>
    /// With Min 10 and Difference 60, ratio 0.5 sets z to 40.
    /// </summary>
    protected override void ApplyRatio(float ratio) => CurrentValue = _angles.Difference * ratio + _angles.Min;
}
