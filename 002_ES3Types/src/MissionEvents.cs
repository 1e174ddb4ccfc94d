using System;

/// <summary>
/// Game-wide mission events: gameplay raises progress by mission type, the manager announces each
/// active mission.
/// </summary>
public static class MissionEvents
{
    public static event Action<string, int> OnMissionIncreased;

    public static event Action<string, DailyMissionBase> OnMissionActivation;

    public static void InvokeOnMissionIncreased(string type, int value)
    {
        OnMissionIncreased?.Invoke(type, value);
    }

    public static void InvokeOnMissionActivation(string type, DailyMissionBase mission)
    {
        OnMissionActivation?.Invoke(type, mission);
    }
}
