/*
 * Serializable float range with random picks, clamping, and linear mapping between values and
 * ratios.
 */
using System;
using UnityEngine;

[Serializable]
public struct MinMaxFloat
{
    public float Min;

    public float Max;

    public float Difference => Max - Min;

    public float RandomValue => UnityEngine.Random.Range(Min, Max);

    /// <summary>
    /// Both ends inclusive: 2..4 gives 2, 3 or 4.
    /// </summary>
    public int IntRandomValue => UnityEngine.Random.Range(Mathf.RoundToInt(Min), Mathf.RoundToInt(Max) + 1);

    public WaitForSeconds WaitForSecondsByRandomValue()
    {
        return new WaitForSeconds(RandomValue);
    }

    public float Clamp(float value)
    {
        return Mathf.Clamp(value, Min, Max);
    }

    /// <summary>
    /// Not clamped: with 2..6, ratio 0.25 gives 3 and ratio 1.5 gives 8.
    /// </summary>
    public float ValueByRatio(float ratio)
    {
        return Min + (Max - Min) * ratio;
    }

    /// <summary>
    /// Inverse of ValueByRatio: with 2..6, value 5 gives 0.75; when Min equals Max the float
    /// division yields infinity or NaN.
    /// </summary>
    public float RatioByValue(float value)
    {
        return (value - Min) / (Max - Min);
    }
}
