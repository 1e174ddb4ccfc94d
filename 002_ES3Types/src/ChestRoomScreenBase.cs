/*
 * Popup that shows a chest room. Create wires the buttons and numbers the slot elements. Show
 * subscribes to ChestRoomManager's events, opens the room and resets the UI. Pressing an element
 * records it and asks the manager to open a slot. The manager then raises OnOpenSlotEvent
 * synchronously, and ChestOpened shows the reward on that element. Hiding unsubscribes and ends
 * the session.
 */
using Belnetor.ResourcesFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestRoomScreenBase : PopupBase
{
	[SerializeField]
	private Image _bestRewardImage;

	[SerializeField]
	private Button _rewardedKeysButton;

	[SerializeField]
	private Button _noThanksButton;

	[SerializeField] 
	private Button _continueButton;
	
	[SerializeField]
	private DelayedShowUiElement _noThanksShowUiElement;
	
	[SerializeField]
	private List<ChestRoomElementBase> _chestRoomElements;

	[SerializeField]
	private GameObjectsSwitcher _hasRewardContinueElementsSwitcher;
	
	[SerializeField]
	private GameObjectsSwitcher _noRewardContinueElementsSwitcher;
	
	[SerializeField]
	private GameObjectsSwitcher _canSpendKeysSwitcher;

	[SerializeField]
	private Text _addKeysText;

	[SerializeField]
	private string _addKeysTextFormat;
	
	[SerializeField]
	private KeysRow _keys;

	private ChestRoomElementBase _lastPushedElement;

	private bool _isBestRewardReceived;

	public override void Create()
    {
		base.Create();
		_rewardedKeysButton.onClick.AddListener(RewardedKeysClick);
		_noThanksButton.onClick.AddListener(CloseChestRoom);
		_continueButton.onClick.AddListener(CloseChestRoom);
		for (var i = 0; i < _chestRoomElements.Count; i++)
		{
			// Each element's Index is its position in the list.
			_chestRoomElements[i].Index = i;
			_chestRoomElements[i].OnButtonDownEvent += Element_ButtonDownEvent;
		}
    }

	private void RewardedKeysClick()
    {
		ChestRoomManager.Instance.TryAddSlots();
    }

	/// <summary>
	/// Opens the room (the keys are paid) and shows its best reward, closed slots and keys.
	/// </summary>
	public override void Show()
    {
		var manager = ChestRoomManager.Instance;
		manager.OnOpenSlotEvent += ChestOpened;
		manager.OnBaseSlotsIsOver += BaseSlotsIsOver;
		manager.OnAdditionalSlotsIsOver += AdditionalSlotsIsOver;
		manager.OnAddSlotsEvent += SlotsAdded;
		// Handlers are attached before the room opens. BestReward is set only by OpenChestRoom, so
		// the sprite below must come after this call.
		manager.OpenChestRoom();

		_isBestRewardReceived = false;
		_bestRewardImage.sprite = manager.BestReward.Sprite;
		_canSpendKeysSwitcher.Switch(false);
		_hasRewardContinueElementsSwitcher.Switch(false);
		_noRewardContinueElementsSwitcher.Switch(false);
		_noThanksShowUiElement.HideElement();
		RefreshKeys();

		base.Show();
	}

	private void RefreshKeys()
    {
		_keys.SetKeysCount(ChestRoomManager.Instance.CurrentChestData.CanOpenSlotsCount);
		// For a format such as "+{0}" and OpenSlotsCountPerAttempt 3, the text is "+3".
		_addKeysText.text = string.Format(_addKeysTextFormat, ChestRoomManager.Instance.ChestRoomSettings.OpenSlotsCountPerAttempt);
    }

	private void AdditionalSlotsIsOver()
    {
		// All slots and attempts are used up, so the ad offer goes away. Which continue elements
		// show depends on whether the best reward was opened.
		_canSpendKeysSwitcher.Switch(false);
		_noThanksShowUiElement.HideElement();
		(_isBestRewardReceived ? _hasRewardContinueElementsSwitcher : _noRewardContinueElementsSwitcher).Switch(true);
    }

	/// <summary>
	/// Offers more keys for an ad; "no thanks" shows after its delay.
	/// </summary>
	private void BaseSlotsIsOver()
    {
		_canSpendKeysSwitcher.Switch(true);
		_noThanksShowUiElement.ShowElement();
    }

	/// <summary>
	/// Runs after an ad has granted slots. The offer is hidden and the key count shows the new
	/// slots.
	/// </summary>
	private void SlotsAdded()
    {
		_canSpendKeysSwitcher.Switch(false);
		_noThanksShowUiElement.HideElement();
		RefreshKeys();
	}

	private void ChestOpened(RewardSO reward)
    {
		// This is a reference comparison with the best reward chosen in OpenChestRoom.
		if (reward == ChestRoomManager.Instance.BestReward)
			_isBestRewardReceived = true;
		// _lastPushedElement is set by Element_ButtonDownEvent just before TryOpenSlot, which
		// raises this event.
		_lastPushedElement.SetRewarded(reward);
		RefreshKeys();
    }

	protected override void InvokeHideCallback()
    {
		// Handlers are removed so the manager no longer calls into a hidden screen.
		// FinishChestRoom then clears the session data.
		var manager = ChestRoomManager.Instance;
		manager.OnOpenSlotEvent -= ChestOpened;
		manager.OnBaseSlotsIsOver -= BaseSlotsIsOver;
		manager.OnAdditionalSlotsIsOver -= AdditionalSlotsIsOver;
		manager.OnAddSlotsEvent -= SlotsAdded;
		manager.FinishChestRoom();
		base.InvokeHideCallback();
    }

	private void CloseChestRoom()
    {
		Hide();
    }

	private void Element_ButtonDownEvent(ChestRoomElementBase element) 
	{
		_lastPushedElement = element;
		ChestRoomManager.Instance.TryOpenSlot();
	}
}
