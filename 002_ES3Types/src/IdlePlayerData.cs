using System;

/// <summary>
/// Player progress for idle cards, persisted with the keys in SaveKeys.
/// </summary>
public class IdlePlayerData
{
    public DateTime lastReceivePassiveIncomeTime;

    /// <summary>
    /// Every card type currently reports level 1, whatever was saved.
    /// </summary>
    public int GetIdleLevel(string idleType)
    {
        return 1;
    }

    public void IncreaseLevel(string idleType) { }

    public void LoadData() { }

    public void SaveData() { }

    public void DeleteData() { }

    /// <summary>
    /// Per-type levels are stored under IdleLevelKeyPrefix followed by the type string.
    /// </summary>
    private class SaveKeys
    {
        public const string FILE_PATH = "IdleData.es3";
        public const string IdleLevelKeyPrefix = "idle_level_";
        public const string LastReceiveIncomeTimeKey = "last_receive_income_time";
    }
}
