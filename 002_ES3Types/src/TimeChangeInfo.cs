using System;

[Serializable]
public struct TimeChangeInfo
{
    public float TimeScale;
    public float SwitchDuration;

    /// <summary>
    /// Full stop, applied faster than the default.
    /// </summary>
    public static TimeChangeInfo DefaultForce => new TimeChangeInfo { TimeScale = 0, SwitchDuration = 0.1f };

    public static TimeChangeInfo Default => new TimeChangeInfo { TimeScale = 0, SwitchDuration = 0.2f };

    public static TimeChangeInfo DefaultSlowMo => new TimeChangeInfo { TimeScale = 0.1f, SwitchDuration = 0.2f };

    /// <summary>
    /// Same values as DefaultForce: it stops time rather than slowing it.
    /// </summary>
    public static TimeChangeInfo DefaultSlowMoForce => new TimeChangeInfo { TimeScale = 0, SwitchDuration = 0.1f };
}
