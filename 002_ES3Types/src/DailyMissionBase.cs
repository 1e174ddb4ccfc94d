/*
 * Tracks one daily mission. AddValue accumulates progress toward the target given by StartMission
 * and marks the mission completed once that target is reached, after which a single claim grants
 * the reward. Each change raises an event for the owner. The four serialized fields hold the
 * mission state, while settings come in through ApplySettings.
 */
using System;
using Belnetor.ResourcesFramework;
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
    [HideInInspector]
    [SerializeField] bool rewarded;

    DailyMissionSettings missionSettings;

    public event Action<DailyMissionBase> OnRewardClaimed;

    public event Action OnMissionProgressChanged;

    public int CurrentValue { get => currentValue; set => currentValue = value; }

    public string CurrentProgressText { get => $"{CurrentValue.ToString()} / {TargetValue.ToString()}"; }

    public float CurrentProgress
    {
        get
        {
            // Not clamped: 3 of 10 gives 0.3 and 12 of 10 gives 1.2; a target of zero makes the
            // float division yield NaN or infinity rather than throw.
            return (float)CurrentValue / TargetValue;
        }
    }

    public DailyMissionSettings MissionSettings { get => missionSettings; }
    public bool IsCompleted { get => isCompleted; }
    public int TargetValue { get => targetValue; }
    /// <summary>
    /// ActionName and RewardElement read the settings, so ApplySettings must come first or they
    /// throw NullReferenceException.
    /// </summary>
    public string ActionName { get => missionSettings.DailyMissionTarget; }
    public bool Rewarded { get => rewarded; }
    public RewardSO RewardElement { get => missionSettings.Reward; }

    public void StartMission(int target)
    {
        targetValue = target;
    }

    /// <summary>
    /// Claiming before completion or a second time is ignored; a claim grants the mission's reward.
    /// </summary>
    public void ClaimRewardMission()
    {
        if (!isCompleted || rewarded)
            return;

        // Marked before collecting and raising the event, so a claim made while those run returns
        // early.
        rewarded = true;
        RewardElement.Collect();
        OnRewardClaimed?.Invoke(this);
    }

    public bool RewardPlayer()
    {
        // Eligibility is read before the claim, because ClaimRewardMission sets rewarded and would
        // make it false.
        bool canClaim = isCompleted && !rewarded;
        ClaimRewardMission();
        return canClaim;
    }

    public void AddValue(int value)
    {
        CurrentValue += value;
        // Completion is set before progress is reported, so the save and the views see it; it
        // fires once, when the target is first reached.
        bool isCompletedNow = !isCompleted && CurrentValue >= TargetValue;
        if (isCompletedNow)
            isCompleted = true;

        OnMissionProgressChanged?.Invoke();

        if (isCompletedNow)
            OnCompleted?.Invoke();
    }

    public void SkipMission()
    {
        // Adds the remaining gap, so 3 of 10 adds 7; above the target, 12 of 10 adds -2 and lowers
        // the value to 10.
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
