/*
 * Runs one chest-room session. OpenChestRoom pays the keys and builds the reward lists into a
 * ChestRoomChestData. TryOpenSlot collects rewards and raises events for the screen, and
 * TryAddSlots grants more slots after a rewarded ad. FinishChestRoom resets the session. Before
 * OpenChestRoom the data is default with zero slots, so TryOpenSlot does nothing.
 */
using System;
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChestRoomManager : SingletonMonoBehaviour<ChestRoomManager>
{
	public event Action<RewardSO> OnOpenSlotEvent;

	public event Action OnBaseSlotsIsOver;

	public event Action OnAdditionalSlotsIsOver;

    public event Action OnAddSlotsEvent;

	[SerializeField]
	private ChestRoomSettings _chestRoomSettings;
	
	private ChestRoomChestData _currentChestData;
	private RewardSO _bestReward;

    /// <summary>
    /// ChestRoomChestData is a struct, so this returns a copy. Changing it does not change the
    /// session.
    /// </summary>
    public ChestRoomChestData CurrentChestData
    {
        get => _currentChestData;
    }

    public ChestRoomSettings ChestRoomSettings
    {
        get => _chestRoomSettings;
    }

    public RewardSO BestReward
    {
        get => _bestReward;
    }

    public bool CanShowScreen
    {
        get => KeysCurrencyHandler.Instance.IsEnoughCurrency(_chestRoomSettings.CurrencyForOpenRoom);
    }

    /// <summary>
    /// Pays the keys and lays out the rewards: the start slots, then one list per extra attempt.
    /// </summary>
	public void OpenChestRoom()
    {
        SpendChestRoomCurrency();

        var rewards = new List<List<RewardSO>>();
        // The bound is inclusive, so there are UnlockAttempts + 1 lists. With UnlockAttempts 2
        // there is the start list plus two attempt lists.
        for (var i = 0; i <= _chestRoomSettings.UnlockAttempts; i++)
        {
            var shouldGetBest = i == _chestRoomSettings.BestRewardAttemptIndexMin;
            _chestRoomSettings.GetRewards(out var data, shouldGetBest,
                i == 0 ? _chestRoomSettings.StartOpenSlotsCount : _chestRoomSettings.OpenSlotsCountPerAttempt);
            // The best reward comes from list 0, unless the attempt at BestRewardAttemptIndexMin
            // builds one, which then replaces it.
            if (i == 0 || shouldGetBest)
                _bestReward = data.bestReward;
            rewards.Add(data.rewards);
        }

        // AttemptsLeft starts at UnlockAttempts, one for each extra reward list.
        _currentChestData = new ChestRoomChestData(_chestRoomSettings.StartOpenSlotsCount,
            _chestRoomSettings.OpenSlotsCountPerAttempt, _chestRoomSettings.UnlockAttempts, rewards);
    }

    /// <summary>
    /// More slots come after a rewarded ad, while attempts are left.
    /// </summary>
	public void TryAddSlots()
    {
        AdvertisementManager.Instance.ShowVideo(isSuccess =>
        {
            if (isSuccess)
                AddSlots();
        }, "chest_room_keys");
    }

	public void TryOpenSlot()
    {
        if (_currentChestData.CanOpenSlotsCount <= 0)
            return;

        AddRewardToPlayer(out var reward);
        OnOpenSlotEvent?.Invoke(reward);

        // These events fire only when this opening used the last slot. Attempts still left means
        // an ad can add slots.
        if (_currentChestData.CanOpenSlotsCount > 0)
            return;

        if (_currentChestData.AttemptsLeft > 0)
            OnBaseSlotsIsOver?.Invoke();
        else
            OnAdditionalSlotsIsOver?.Invoke();
    }

	public void FinishChestRoom()
    {
        _currentChestData = default(ChestRoomChestData);
        _bestReward = null;
    }

	protected virtual void SpendChestRoomCurrency()
	{
		var keys = KeysCurrencyHandler.Instance;
		// With ShouldSpendAllCurrency set, the whole balance is removed instead of the room's
		// price.
		keys.RemoveResource(_chestRoomSettings.ShouldSpendAllCurrency ? keys.Balance : _chestRoomSettings.CurrencyForOpenRoom);
	}

	private void AddSlots()
    {
        // This is called on the field itself, so the struct changes in place.
        if (_currentChestData.AddSlots())
            OnAddSlotsEvent?.Invoke();
    }

    private void AddRewardToPlayer(out RewardSO reward)
    {
        reward = _currentChestData.GetReward();
        // TryOpenSlot has already checked that a slot is open, so GetReward's null branch is not
        // taken here.
        reward.Collect();
    }
}
