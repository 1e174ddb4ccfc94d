using System;
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChestRoomElementImplementationBase : MonoBehaviour
{
    /// <summary>
    /// The isCurrency flag chooses between the two ways of collecting.
    /// </summary>
    public void CollectReward(bool isCurrency, RewardSO reward, Action callback)
    {
    }

    protected virtual void CollectCurrencyReward(RewardSO reward, Action callback)
    {
    }
}
