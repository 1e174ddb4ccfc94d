/*
 * Component holding an integer range with inclusive random picks, clamping, and rounded mapping to
 * and from ratios.
 */
using System;
using UnityEngine;

public partial class MinMaxInt : MonoBehaviour
{
    public int Min;

    public int Max;

    /// <summary>
    /// Unity's int Range excludes its upper bound, so the +1 makes Max reachable.
    /// </summary>
    public int RandomValue => UnityEngine.Random.Range(Min, Max + 1);

    public int Clamp(int value)
    {
        return Mathf.Clamp(value, Min, Max);
    }

    /// <summary>
    /// Scales the span by ratio, rounds it as roundType chooses, then adds Min; ratio is not
    /// clamped.
    /// </summary>
    public int ValueByRatio(float ratio, ValueRoundType roundType = ValueRoundType.Round)
    {
        float value = (this.Max - this.Min) * ratio;
        return value.RoundToInt(roundType) + this.Min;
    }

    public float RatioByValue(float value, ValueRoundType roundType = ValueRoundType.Round)
    {
        float offset = value - this.Min;
        float maxValue = this.Max - this.Min;
        return offset.RoundToInt(roundType) / maxValue;
    }
}
