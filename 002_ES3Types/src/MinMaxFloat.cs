using System;
using UnityEngine;

[Serializable]
public struct MinMaxFloat
{
    public float Min;

    public float Max;

    /// <summary>
    /// Both ends are inclusive for floats.
    /// </summary>
    public float Difference => Max - Min;

    public float RandomValue => UnityEngine.Random.Range(Min, Max);

    public float Clamp(float value)
    {
        return Mathf.Clamp(value, Min, Max);
    }

    public float ValueByRatio(float ratio)
    {
        return Min + (Max - Min) * ratio;
    }

    public float RatioByValue(float value)
    {
        // Gives infinity or NaN when Min equals Max.
        return (value - Min) / (Max - Min);
    }
}
