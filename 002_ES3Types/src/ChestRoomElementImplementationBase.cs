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
        if (isCurrency)
            CollectCurrencyReward(reward, callback);
        else
            callback?.Invoke();
    }

    /// <summary>
    /// Subclasses play the currency collect animation; the base finishes at once.
    /// </summary>
    protected virtual void CollectCurrencyReward(RewardSO reward, Action callback)
    {
        callback?.Invoke();
    }
}
