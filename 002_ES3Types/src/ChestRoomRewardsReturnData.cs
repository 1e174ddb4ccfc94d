/*
 * Carries one draw from ChestRoomSettings.GetRewards: the rolled reward list and the best reward
 * picked for that draw.
 */
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

public struct ChestRoomRewardsReturnData
{
    public List<RewardSO> rewards;
    public RewardSO bestReward;
    
    public ChestRoomRewardsReturnData(List<RewardSO> rewards, RewardSO bestReward)
    {
        this.rewards = rewards;
        this.bestReward = bestReward;
    }
}
