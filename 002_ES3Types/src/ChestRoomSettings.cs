/*
 * Asset created from the editor menu that holds chest-room tuning values and the reward pools they
 * draw from. GetRewards builds a list of count rewards. When asked, the best reward goes first,
 * and random base rewards fill the rest. Each base pick is independent, so duplicates can occur.
 */
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

[CreateAssetMenu]
public class ChestRoomSettings : ScriptableObject
{
    public List<RewardSO> BaseRewards;
    public List<RewardSO> FirstPriorityBestRewards;
    public List<RewardSO> InfinityCollectionBestRewards;
    public bool ShouldSpendAllCurrency;
    public int CurrencyForOpenRoom;
    public int StartOpenSlotsCount;
    public int OpenSlotsCountPerAttempt;
    public int UnlockAttempts;
    public int BestRewardAttemptIndexMin;
    public Sprite ClosedElementSprite;
    public bool ShouldControlBanner;
    public bool ShouldUseNewSkin = true;

    public void GetRewards(out ChestRoomRewardsReturnData data, bool shouldGetBest, int count)
    {
        // A capacity of 10 is only a starting size; a larger count still fits.
        var rewards = new List<RewardSO>(10);
        var bestReward = GetBestReward();
        // Example: count 3 with shouldGetBest gives best, base, base; count 0 gives an empty list
        // but still picks a best reward.
        for (var i = 0; i < count; i++)
        {
            RewardSO reward;
            if (i == 0 && shouldGetBest)
            {
                reward = bestReward;
            }
            else
            {
                reward = GetBaseReward();
            }

            rewards.Add(reward);
        }

        // The best reward is reported even when shouldGetBest is false.
        data = new ChestRoomRewardsReturnData(rewards, bestReward);
    }

    /// <summary>
    /// The first collectable first-priority reward, else a random one of the endless collection.
    /// </summary>
    private RewardSO GetBestReward()
    {
        var reward = FirstPriorityBestRewards.Find(x => x.CanCollect);
        // Integer Random.Range excludes its upper bound, so every index from 0 to Count minus 1
        // can be picked.
        return reward != null ? reward : InfinityCollectionBestRewards[Random.Range(0, InfinityCollectionBestRewards.Count)];
    }

    private RewardSO GetBaseReward()
    {
        return BaseRewards[Random.Range(0, BaseRewards.Count)];
    }
}
