/*
 * Keeps idle levels per card type and the last passive-income time, stored through SaveSystem in
 * one ES3 file. Levels are read lazily per type and cached in a dictionary. Each level increase is
 * written at once, but the income time is written only when SaveData is called. LoadData empties
 * the cache so levels are read again; DeleteData empties it and deletes the file.
 */
using System;
using System.Collections.Generic;

public class IdlePlayerData
{
    public DateTime lastReceivePassiveIncomeTime;

    private readonly Dictionary<string, int> levels = new Dictionary<string, int>();

    /// <summary>
    /// A card type never saved starts at level 1.
    /// </summary>
    public int GetIdleLevel(string idleType)
    {
        if (!levels.TryGetValue(idleType, out int level))
            levels[idleType] = level = SaveSystem.LoadDataValue(SaveKeys.FILE_PATH, SaveKeys.IdleLevelKeyPrefix + idleType, 1);
        return level;
    }

    public void IncreaseLevel(string idleType)
    {
        // Going through GetIdleLevel loads an uncached type first, so a type never saved goes from
        // 1 to 2.
        levels[idleType] = GetIdleLevel(idleType) + 1;
        SaveSystem.SaveDataValue(SaveKeys.FILE_PATH, SaveKeys.IdleLevelKeyPrefix + idleType, levels[idleType]);
    }

    public void LoadData()
    {
        levels.Clear();
        // With nothing saved, the current time is used, so no idle time has passed yet.
        lastReceivePassiveIncomeTime = SaveSystem.LoadDataValue(SaveKeys.FILE_PATH, SaveKeys.LastReceiveIncomeTimeKey, DateTime.Now);
    }

    public void SaveData()
    {
        SaveSystem.SaveDataValue(SaveKeys.FILE_PATH, SaveKeys.LastReceiveIncomeTimeKey, lastReceivePassiveIncomeTime);
    }

    public void DeleteData()
    {
        levels.Clear();
        ES3.DeleteFile(new ES3SerializableSettings(SaveKeys.FILE_PATH));
    }

    private class SaveKeys
    {
        public const string FILE_PATH = "IdleData.es3";
        public const string IdleLevelKeyPrefix = "idle_level_";
        public const string LastReceiveIncomeTimeKey = "last_receive_income_time";
    }
}
