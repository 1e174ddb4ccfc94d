using System;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Single scene-wide instance that owns the chest state and announces each change through the
/// events below.
/// </summary>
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
    /// Returns the struct by value; changing the returned copy does not touch the manager's own
    /// state.
    /// </summary>
    public ChestRoomChestData CurrentChestData
    {
        get => default(ChestRoomChestData);
    }

    public ChestRoomSettings ChestRoomSettings
    {
        get => null;
    }

    public RewardSO BestReward
    {
        get => null;
    }

    public bool CanShowScreen
    {
        get => false;
    }

	public void OpenChestRoom()
    {
    }

	public void TryAddSlots()
    {
    }

	public void TryOpenSlot()
    {
    }

	public void FinishChestRoom()
    {
    }

	/// <summary>
	/// Virtual so that derived managers can charge the room's currency in their own way.
	/// </summary>
	protected virtual void SpendChestRoomCurrency()
	{
	}

	private void AddSlots()
    {
    }

    /// <summary>
    /// The reward comes back through an out parameter so that OnOpenSlotEvent can pass it on to
    /// listeners.
    /// </summary>
    private void AddRewardToPlayer(out RewardSO reward)
    {
        reward = null;
    }
}
