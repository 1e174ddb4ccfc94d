/*
 * Shows a daily reward popup and advances a stored day index when a reward is claimed. Initialize
 * loads the saved record and opens the popup, skipping the once-per-day check on first launch;
 * RewardClaimed grants the reward for the current day, moves to the next day and saves.
 */
using System;
using UnityEngine;

using Belnetor.ResourcesFramework;

public class DailyRewardManager : SingletonMonoBehaviour<DailyRewardManager>
{
    [SerializeField] protected DailyRewardGameDataSO gameData;

    protected DailyRewardPlayerData playerData;

    public override void Initialize()
    {
        // A fresh record (first time) is the default when nothing has been stored yet.
        playerData = SaveSystem.LoadData("DailyRewardData", new DailyRewardPlayerData());

        if (playerData.IsFirstTime)
        {
            StartDailyReward(false);
            return;
        }

        StartDailyReward(true);
    }

    public void StartDailyReward(bool checkIsReceivedToday = true)
    {
        // With 7 rewards, an index of 7 or more means every day has been claimed and no popup is
        // shown.
        bool allRewardsClaimed = gameData.Rewards.Count <= playerData.CurrentDayIndex ;

        if ( allRewardsClaimed || (checkIsReceivedToday && IsReceivedRewardToday()))
            return;

        ScreensManager.Instance.ShowPopup<BaseDailyRewardScreen>(new DailyRewardScreenInfo { dailyRewardsStack = gameData.GetCurrentRewardsStack(playerData.CurrentDayIndex) });
    }

    public virtual void RewardClaimed()
    {
        // Collected before the index advances, so the reward is the one for the day being claimed.
        gameData.GetRewardForDay(playerData.CurrentDayIndex).reward.Collect();

        playerData.CurrentDayIndex = playerData.CurrentDayIndex + 1;

        playerData.LastRewardDate = DateTime.Now;

        playerData.IsFirstTime = false;

        SaveData();
    }

    protected bool IsReceivedRewardToday()
    {
        // Compares local calendar dates, so a claim late one evening allows another just after
        // midnight.
        return playerData.LastRewardDate.Date == System.DateTime.Now.Date;
    }

    protected void SaveData()
    {
        SaveSystem.SaveData("DailyRewardData", playerData);
    }
}
