using System;

/// <summary>
/// Serializable so a key and lock time can be set in the inspector.
/// </summary>
[Serializable]
public struct MulticallInfo
{
    /// <summary>
    /// Calls sharing a Key share one lock.
    /// </summary>
    public string Key;
    public float LockTime;

    public static MulticallInfo Default;
    public static MulticallInfo CoinsFinishFlyIteraction;
}
