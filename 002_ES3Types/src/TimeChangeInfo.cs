/*
 * Serializable start value, target value and duration for a timed change, with presets that leave
 * StartValue at 0.
 */
using System;

[Serializable]
public class TimeChangeInfo
{
    public float StartValue;
    public float TargetValue;
    public float Duration;

    /// <summary>
    /// Each preset is a property returning a new instance, so callers can change it without
    /// affecting others.
    /// </summary>
    public static TimeChangeInfo DefaultForce => new TimeChangeInfo { TargetValue = 0, Duration = 0.1f };

    public static TimeChangeInfo Default => new TimeChangeInfo { TargetValue = 0, Duration = 0.2f };

    public static TimeChangeInfo DefaultSlowMo => new TimeChangeInfo { TargetValue = 0.1f, Duration = 0.2f };

    public static TimeChangeInfo DefaultSlowMoForce => new TimeChangeInfo { TargetValue = 0, Duration = 0.1f };
}
