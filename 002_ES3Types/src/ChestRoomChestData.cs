using System.Collections.Generic;
using Belnetor.ResourcesFramework;

/// <summary>
/// A struct, so every assignment or property read hands out a separate copy of the counters.
/// </summary>
[System.Serializable]
public struct ChestRoomChestData
{
    public int CanOpenSlotsCount;
    public int AttemptsLeft;
    private int _addSlotsCount;
    private int _startAttempsCount;

    private readonly List<List<RewardSO>> _chestRewards;

	public ChestRoomChestData(int startCanOpenSlotsCount, int addSlotsCount, int attemptsLeft, List<List<RewardSO>> rewards)
    {
        // Clears every field, including the reward lists, so all counters start at zero.
        this = default(ChestRoomChestData);
    }

	public bool AddSlots()
    {
        return false;
    }

	public RewardSO GetReward()
    {
        return null;
    }
}
