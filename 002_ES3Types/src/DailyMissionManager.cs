/*
 * Picks and keeps the day's set of missions, keyed by mission type. Initialize calls LoadMissions,
 * which rolls a new random set when the stored date is before today or nothing is stored, and
 * otherwise restores the stored missions and reattaches their settings; either way it then
 * subscribes to the missions. Progress arriving through MissionEvents goes to the matching
 * mission, progress changes save the set, completions check whether all are done, and a reward
 * claim discards the set and rolls a new one.
 */
using Belnetor.ResourcesFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyMissionManager : SingletonMonoBehaviour<DailyMissionManager>
{
    public event Action OnAllMissionsCompleted;
     
    public event Action<DailyMissionBase> OnNewMissionAdded;


    /// <summary>
    /// Number of missions rolled; if the settings list has fewer types, StartMissions logs an error
    /// and starts fewer.
    /// </summary>
    [SerializeField] int dailyMissionsCount = 3;

    [SerializeField] List<DailyMissionSettings> availableMissionsSettings;

    /// <summary>
    /// Keyed by MissionType, so each type is active at most once.
    /// </summary>
    Dictionary<string, DailyMissionBase> activeMissions;

    #region Data State
    public Dictionary<string, DailyMissionBase> ActiveMissions { get => activeMissions; }
    /// <summary>
    /// Both properties go through SaveSystem on every access; a missing date defaults to
    /// DateTime.MinValue, which counts as before today, and a missing set defaults to an empty
    /// dictionary.
    /// </summary>
    protected DateTime LastActiveDailyMissionDate { get => SaveSystem.LoadData("LastActiveDailyMissionDate", new DateTime()); 
                                                    set => SaveSystem.SaveData("LastActiveDailyMissionDate", value); }

    protected Dictionary<string, DailyMissionBase> LastActiveMissions { get => SaveSystem.LoadData("LastActiveDailyMissions", new Dictionary<string, DailyMissionBase>()); 
                                                                         set => SaveSystem.SaveData("LastActiveDailyMissions", value); }
    #endregion

    protected virtual void OnEnable()
    {
        MissionEvents.OnMissionIncreased += AddValueToMission;
    }

    protected virtual void OnDisable()
    {
        MissionEvents.OnMissionIncreased -= AddValueToMission;
    }

    public override void Initialize()
    {
        LoadMissions();        
    }

    public void AddValueToMission(string type,int additionalValue)
    {
        // Types with no active mission are ignored.
        if (activeMissions.ContainsKey(type))
            activeMissions[type].AddValue(additionalValue);
    }

    public void SaveMissions()
    {
        LastActiveMissions = activeMissions;
    }

    #region Mission Initialize System
    private void StartMissions()
    {
        activeMissions = new Dictionary<string, DailyMissionBase>();

        List<string> missionTypes = new List<string>();

        foreach (var setting in availableMissionsSettings)
            missionTypes.Add(setting.MissionType);

        for (int i = 0; i < dailyMissionsCount; i++)
        {
            if (missionTypes.Count == 0)
            {
                Debug.LogError($"Count for daily mission settings is {availableMissionsSettings.Count} but daily mission count is {dailyMissionsCount}");
                break;
            }

            // Each pick is removed from the pool, so a list entry is drawn at most once;
            // MissionType values must differ across settings, since Dictionary.Add in
            // ActivateMission throws on a repeated key.
            int index = UnityEngine.Random.Range(0, missionTypes.Count);

            string missionType = missionTypes[index];

            missionTypes.RemoveAt(index);

            ActivateMission(missionType);
        }
    }

    private void LoadMissions()
    {
        // A new calendar day or an empty stored set rolls a fresh set; the date is stamped and the
        // set saved at once, so a restart on the same day restores it instead.
        if (LastActiveDailyMissionDate.Date < System.DateTime.Now.Date || LastActiveMissions == null || LastActiveMissions.Count == 0)
        {
            StartMissions();

            LastActiveDailyMissionDate = System.DateTime.Now;
            SaveMissions();

            SubscribeOnMissions();
        }
        else
        {
            activeMissions = LastActiveMissions;

            // Restored missions get their settings again by key; a key with no matching setting is
            // logged and left without settings.
            ApplySettingsToMissions();
            SubscribeOnMissions();
        }
    }

    private void ReloadMissions()
    {
        // Unsubscribing comes first because it walks activeMissions, which is emptied next.
        UnSubscribeFromMission();

        activeMissions.Clear();
        // The stored set is cleared too, so LoadMissions rolls a new one.
        LastActiveMissions = activeMissions;

        LoadMissions();
    }

    private DailyMissionBase ActivateMission(string type)
    {
        if (availableMissionsSettings.Find(x => x.MissionType == type) == null)
        {
            Debug.LogError($"Daily Mission Setting of type {type} not founded!");
            return null;
        }

        DailyMissionBase mission = new DailyMissionBase();

        mission.ApplySettings(availableMissionsSettings.Find(x => x.MissionType == type));

        // Int Random.Range excludes the maximum, so the factor is 85 to 114 percent of
        // BasicTargetValue: with a base of 20, a roll of 85 gives 17 and a roll of 114 gives 22.8,
        // rounded to 23.
        int valueModify = UnityEngine.Random.Range(85, 115);

        valueModify = Mathf.RoundToInt((float)valueModify / 100 * mission.MissionSettings.BasicTargetValue);

        mission.StartMission(valueModify);

        activeMissions.Add(type, mission);

        // Raised while the set is still being built, before SubscribeOnMissions attaches the
        // handlers.
        OnNewMissionAdded?.Invoke(mission);

        return mission;
    } 
    #endregion

    #region Settings System
    private void ApplySettingsToMissions()
    {
        if (activeMissions == null || activeMissions.Count == 0)
            return;

        foreach (var activeMission in activeMissions)
        {
            var missionSettings = availableMissionsSettings.Find(x => x.MissionType == activeMission.Key);

            if (missionSettings == null)
            {
                Debug.LogError($"Mission Settings Not Find For {activeMission.Key} Mission!");
                continue;
            }

            activeMission.Value.ApplySettings(missionSettings);
        }
    } 
    #endregion

    #region Mission Events Subscribing

    private void SubscribeOnMissions()
    {
        if (activeMissions == null || activeMissions.Count == 0)
        {
            Debug.LogError($"Mission Settings Not Find For {activeMissions?.Count} Mission!");
            return;
        }

        foreach (var activeMission in activeMissions)
        {
            var missionSettings = availableMissionsSettings.Find(x => x.MissionType == activeMission.Key);

            // Missions with no matching setting get no handlers and no activation event.
            if (missionSettings == null)
            {
                continue;
            }
            
            activeMission.Value.OnCompleted += ActiveMissionOnCompleted;
            activeMission.Value.OnRewardClaimed += ActiveMissionOnRewardClaimed;
            activeMission.Value.OnMissionProgressChanged += ActiveMissionOnProgressChanged;

            MissionEvents.InvokeOnMissionActivation(activeMission.Key,activeMission.Value);
        }
    }

    private void UnSubscribeFromMission()
    {
        if (activeMissions == null || activeMissions.Count == 0)
        {
            Debug.LogError($"Mission Settings Not Find For {activeMissions?.Count} Mission!");
            return;
        }

        foreach (var activeMission in activeMissions)
        {
            var missionSettings = availableMissionsSettings.Find(x => x.MissionType == activeMission.Key);

            if (missionSettings == null)
            {
                continue;
            }            

            activeMission.Value.OnCompleted -= ActiveMissionOnCompleted;
            activeMission.Value.OnRewardClaimed -= ActiveMissionOnRewardClaimed;
            activeMission.Value.OnMissionProgressChanged -= ActiveMissionOnProgressChanged;
        }
    }
    #endregion

    #region Test
    public string PrintActiveMissions()
    {
        string result = "";

        // Keys and mission summaries, separated by spaces, with a trailing space.
        foreach (var activeMission in activeMissions)
            result += $"{activeMission.Key} = {activeMission.Value.ToString()} ";

        return result;
    }
    #endregion

    #region Daily Mission Events Callback
    protected virtual void ActiveMissionOnRewardClaimed(DailyMissionBase claimedMission)
    {
        // A claim replaces the whole set with a newly rolled one, whatever the date.
        ReloadMissions();
    }

    private void ActiveMissionOnCompleted()
    {
        // A mission's completion flag is already set when OnCompleted fires, so the scan counts
        // it; the event fires only when every active mission is complete.
        bool allMissionCompleted = true;

        foreach (var activeMission in activeMissions)
        {
            if (!activeMission.Value.IsCompleted)
                allMissionCompleted = false;
        }

        if (allMissionCompleted)
            OnAllMissionsCompleted?.Invoke();
    }

    private void ActiveMissionOnProgressChanged()
    {
        // Runs after every AddValue of a subscribed mission, so the stored set follows each change
        // of progress.
        this.SaveMissions();
    } 
    #endregion
}
