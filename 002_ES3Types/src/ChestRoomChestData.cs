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
        CanOpenSlotsCount = startCanOpenSlotsCount;
        AttemptsLeft = attemptsLeft;
        _addSlotsCount = addSlotsCount;
        _startAttempsCount = attemptsLeft;
        _chestRewards = rewards;
    }

    /// <summary>
    /// Uses one attempt to add slots; false when no attempt is left.
    /// </summary>
	public bool AddSlots()
    {
        if (AttemptsLeft <= 0)
            return false;

        AttemptsLeft--;
        CanOpenSlotsCount += _addSlotsCount;
        return true;
    }

    /// <summary>
    /// Takes the next reward, from the earliest attempt's list with one left (slots added before
    /// the last ones opened follow them); null when no slot can be opened.
    /// </summary>
	public RewardSO GetReward()
    {
        if (CanOpenSlotsCount <= 0)
            return null;

        CanOpenSlotsCount--;
        var rewards = _chestRewards.Find(list => list.Count > 0);
        var reward = rewards[0];
        rewards.RemoveAt(0);
        return reward;
    }
}
