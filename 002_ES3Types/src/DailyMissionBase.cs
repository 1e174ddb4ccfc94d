using System;
using UnityEngine;

[Serializable]
public class DailyMissionBase
{
    public event Action OnCompleted;

    [HideInInspector]
    [SerializeField] int currentValue;
    [HideInInspector]
    [SerializeField] int targetValue;
    [HideInInspector]
    [SerializeField] bool isCompleted;

    DailyMissionSettings missionSettings;

    public event Action<DailyMissionBase> OnRewardClaimed;

    public event Action OnMissionProgressChanged;

    /// <summary>
    /// The setter neither raises progress events nor checks completion; only AddValue does.
    /// </summary>
    public int CurrentValue { get => currentValue; set => currentValue = value; }

    public string CurrentProgressText { get => $"{CurrentValue.ToString()} / {TargetValue.ToString()}"; }

    public float CurrentProgress
    {
        get
        {
            // With a target of 0 this divides by zero: NaN when current is also 0, infinity
            // otherwise. It is not capped at 1, so overshoot gives values above 1.
            return (float)CurrentValue / TargetValue;
        }
    }

    public DailyMissionSettings MissionSettings { get => missionSettings; }
    public bool IsCompleted { get => isCompleted; }
    public int TargetValue { get => targetValue; }

    public void StartMission(int target)
    {
        targetValue = target;
    }

    /// <summary>
    /// Claiming before completion is ignored. Claiming again after completion raises the event
    /// again.
    /// </summary>
    public void ClaimRewardMission()
    {
        if (!isCompleted)
            return;

        OnRewardClaimed?.Invoke(this);
    }

    public void AddValue(int value)
    {
        CurrentValue += value;
        OnMissionProgressChanged?.Invoke();

        // Completion fires on every call once the target is reached, so OnCompleted can be raised
        // more than once.
        if (CurrentValue >= TargetValue)
        {
            isCompleted = true;
            OnCompleted?.Invoke();            
        }
    }

    public void SkipMission()
    {
        // Adds exactly the remaining amount; if current is already past the target, this adds a
        // negative value.
        AddValue(TargetValue - CurrentValue);
    }

    public void ApplySettings(DailyMissionSettings settings)
    {
        missionSettings = settings;
    }

    public override string ToString()
    {
        return $"Current: {CurrentValue}, target {TargetValue}, completed {IsCompleted}";
    }
}
