using System;
using System.Collections.Generic;
using System.Linq;
using Belnetor;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using MonetizationFramework.SoundManager;
using TapticPlugin;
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

	private string IDLE_REWARDED_KEY = "idle_card";

	private string INCOME_REWARDED_KEY = "idle_income";

	private IdlePopUp idlePopUp;

	private int currentIncome;

	/// <summary>
	/// Until assigned, this holds DateTime.MinValue.
	/// </summary>
	private DateTime lastOpenByAdsDate;

	public event Action<IdleCard[]> UpdateCardsEvent;

	public override void Initialize()
	{
		base.Initialize();
		InitCards();
		MainMoneyHandler.Instance.UpdateBalance += InstanceOnUpdateBalance;
	}

	/// <summary>
	/// Income since the last collect: the money card's modificator per whole minute away.
	/// </summary>
	public int CalculatePassiveIncome(int moneyIdleLevel)
	{
		var minutes = (int)(DateTime.Now - playerData.lastReceivePassiveIncomeTime).TotalMinutes;
		return Mathf.RoundToInt(minutes * gameData.GetIdleLevelInfo(IdleTypes.IdleMoneys, moneyIdleLevel).modificator);
	}

	public override void SaveData()
	{
		playerData.SaveData();
	}

	public override void LoadData()
	{
		playerData = new IdlePlayerData();
		playerData.LoadData();
	}

	/// <summary>
	/// Virtual, like the other popup and card handlers, so subclasses can replace the behaviour.
	/// Shows the collect popup when money was earned while away.
	/// </summary>
	public virtual void CheckIdlePopup()
	{
		currentIncome = CalculatePassiveIncome(playerData.GetIdleLevel(IdleTypes.IdleMoneys));
		if (currentIncome <= 0)
			return;

		idlePopUp = ScreensManager.Instance.ShowPopup<IdlePopUp>();
		idlePopUp.SetPopUp(currentIncome);
		idlePopUp.CollectEvent += IdlePopUp_CollectEvent;
		idlePopUp.CollectIncreaseEvent += IdlePopUp_CollectIncreaseEvent;
	}

	protected virtual void CardAddLevel(IdleCard card)
	{
		playerData.IncreaseLevel(card.staticData.type);
		TapticManager.Instance.Impact(gameData.levelUpImpact);
		SoundManager.Instance.PlaySfx(gameData.levelUpCardSound);
		UpdateCards();
	}

	protected void BuyCard(int price)
	{
		MainMoneyHandler.Instance.RemoveResource(price);
	}

	protected virtual void CollectIdleMoney(int money)
	{
		MainMoneyHandler.Instance.AddResource(money);
		playerData.lastReceivePassiveIncomeTime = DateTime.Now;
		SaveData();
	}

	protected bool IsEnoughMoneyToUnlock(IdleCardConfig config, int level)
	{
		return MainMoneyHandler.Instance.IsEnoughCurrency(config.Price(level));
	}

	protected virtual void HideIdlePopup()
	{
		idlePopUp.CollectEvent -= IdlePopUp_CollectEvent;
		idlePopUp.CollectIncreaseEvent -= IdlePopUp_CollectIncreaseEvent;
		idlePopUp.Hide();
	}

	/// <summary>
	/// Sets each card's level, price and state from the saved levels and the balance.
	/// </summary>
	protected virtual void UpdateCards()
	{
		foreach (var card in idleCards)
		{
			var config = gameData.GetIdleConfig(card.staticData.type);
			var level = playerData.GetIdleLevel(card.staticData.type);
			var state = config.IsMaxLevel(level) ? IdleCardStates.LockedMax
				: IsEnoughMoneyToUnlock(config, level) ? IdleCardStates.Unlocked : IdleCardStates.Locked;
			card.dynamicData.Set(state, level, config.Price(level));
		}

		UpdateCardsEvent?.Invoke(idleCards);
	}

	/// <summary>
	/// The ad-multiplied collect; a failed ad collects nothing and keeps the popup.
	/// </summary>
	private void IdlePopUp_CollectIncreaseEvent()
	{
		AdvertisementManager.Instance.ShowVideo(isSuccess =>
		{
			if (isSuccess)
				CollectMoneys(gameData.idleMoneysAdMultiplier);
		}, INCOME_REWARDED_KEY);
	}

	private void IdlePopUp_CollectEvent()
	{
		CollectMoneys(1);
	}

	/// <summary>
	/// The coins fly from the popup's spawn point to the balance panel.
	/// </summary>
	private void CollectMoneys(int multiplier)
	{
		CollectIdleMoney(currentIncome * multiplier);
		var universalScreen = ScreensManager.Instance.GetUniversalScreen<CommonUniversalScreen>();
		universalScreen.PlayCurrencyAnimation(nameof(MainMoneyHandler), new CurrencyAnimationSpawnInfo { CurrencyCount = new MinMaxFloat { Min = 5, Max = 5 },
			SpawnPoints = new List<Transform> { idlePopUp.CurrencySpawnPoint }, EndPoint = universalScreen.transform, ObjectsOnDestroy = new List<GameObject>() });
		HideIdlePopup();
	}

	private void InitCards()
	{
		idleCards = gameData.idleCardConfigs.Select(config => new IdleCard
		{
			staticData = new IdleCardStaticData
			{
				type = config.idleType,
				background = config.cardBackground,
				disabledBackground = config.disabledCardBackground,
				icon = config.cardIcon,
				disabledIcon = config.disabledCardIcon,
				headerText = config.name
			},
			dynamicData = new IdleCardDynamicData()
		}).ToArray();

		foreach (var card in idleCards)
			card.TryBuyCardEvent += OnTryBuyCard;

		UpdateCards();
	}

	/// <summary>
	/// A card at its max level, or one the balance cannot pay, is refused with the fail feedback.
	/// </summary>
	private void OnTryBuyCard(IdleCard card)
	{
		var config = gameData.GetIdleConfig(card.staticData.type);
		var level = playerData.GetIdleLevel(card.staticData.type);
		if (config.IsMaxLevel(level) || !IsEnoughMoneyToUnlock(config, level))
		{
			TapticManager.Instance.Impact(gameData.failLevelUpImpact);
			SoundManager.Instance.PlaySfx(gameData.failLevelUpCardSound);
			return;
		}

		BuyCard(config.Price(level));
		CardAddLevel(card);
	}

	/// <summary>
	/// The cards refresh on the next frame.
	/// </summary>
	private void InstanceOnUpdateBalance(CurrencyUpdateData obj)
	{
		DelayManager.Instance.ExecuteInOneFrame(UpdateCards);
	}
}
