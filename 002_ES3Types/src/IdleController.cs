using System;
using Belnetor;
using Belnetor.AgarSimulator;
using Belnetor.ResourcesFramework;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Closes DataSaverBase over its own type, so the base works with IdleController directly; SaveData
/// and LoadData override its persistence hooks.
/// </summary>
public class IdleController : DataSaverBase<IdleController>
{
	public IdleSettings gameData;

	public IdlePlayerData playerData;

	public IdleCard[] idleCards;

	private float currentTime;

	private string IDLE_REWARDED_KEY;

	private string INCOME_REWARDED_KEY;

	private IdlePopUp idlePopUp;

	private int currentIncome;

	/// <summary>
	/// Until assigned, this holds DateTime.MinValue.
	/// </summary>
	private DateTime lastOpenByAdsDate;

	public event Action<IdleCard[]> UpdateCardsEvent;

	public override void Initialize()
	{
	}

	public int CalculatePassiveIncome(int moneyIdleLevel)
	{
		return 0;
	}

	public override void SaveData()
	{
	}

	public override void LoadData()
	{
	}

	/// <summary>
	/// Virtual, like the other popup and card handlers, so subclasses can replace the behaviour.
	/// </summary>
	public virtual void CheckIdlePopup()
	{
	}

	protected virtual void CardAddLevel(IdleCard card)
	{
	}

	protected void BuyCard(int price)
	{
	}

	protected virtual void CollectIdleMoney(int money)
	{
	}

	protected bool IsEnoughMoneyToUnlock(IdleCardConfig config, int level)
	{
		return false;
	}

	protected virtual void HideIdlePopup()
	{
	}

	protected virtual void UpdateCards()
	{
	}

	private void IdlePopUp_CollectIncreaseEvent()
	{
	}

	private void IdlePopUp_CollectEvent()
	{
	}

	private void CollectMoneys(int multiplier)
	{
	}

	private void InitCards()
	{
	}

	private void OnTryBuyCard(IdleCard card)
	{
	}

	private void InstanceOnUpdateBalance(CurrencyUpdateData obj)
	{
	}
}
