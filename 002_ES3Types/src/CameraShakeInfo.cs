/*
 * Holds camera shake settings, with a preset Default of 0.2 duration, amount 1, decrease factor
 * 0.5 and IsUnscale true.
 */
using UnityEngine;

[System.Serializable]
public struct CameraShakeInfo
{
    public float Duration;
    public float Amount;
    public float DecreaseFactor;
    public bool IsUnscale;


    /// <summary>
    /// As a struct, each copy read from Default is separate, so editing the copy leaves Default
    /// unchanged.
    /// </summary>
    public static readonly CameraShakeInfo Default = new CameraShakeInfo()
    {
        Duration = 0.2f,
        Amount = 1f,
        DecreaseFactor = 0.5f,
        IsUnscale = true,
    };
}
