using Belnetor.ResourcesFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup for the chest room; it reacts to the manager's events and switches its buttons and panels
/// to match.
/// </summary>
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
	
	/// <summary>
	/// Delays when the skip button appears, rather than showing it with the rest of the popup.
	/// </summary>
	[SerializeField]
	private DelayedShowUiElement _noThanksShowUiElement;
	
	[SerializeField]
	private List<ChestRoomElementBase> _chestRoomElements;

	/// <summary>
	/// The next two switchers choose the continue-button variant for whether or not a reward was
	/// won.
	/// </summary>
	[SerializeField]
	private GameObjectsSwitcher _hasRewardContinueElementsSwitcher;
	
	[SerializeField]
	private GameObjectsSwitcher _noRewardContinueElementsSwitcher;
	
	[SerializeField]
	private GameObjectsSwitcher _canSpendKeysSwitcher;

	[SerializeField]
	private Text _addKeysText;

	/// <summary>
	/// Format string for _addKeysText; it has to match the arguments passed when the text is filled
	/// in.
	/// </summary>
	[SerializeField]
	private string _addKeysTextFormat;
	
	[SerializeField]
	private KeysRow _keys;

	/// <summary>
	/// Remembers the slot the player pressed last, so the result of opening can be shown on that
	/// slot.
	/// </summary>
	private ChestRoomElementBase _lastPushedElement;

	public override void Create()
    {
    }

	private void RewardedKeysClick()
    {
    }

	public override void Show()
    {
	}

	private void RefreshKeys()
    {
    }

	private void AdditionalSlotsIsOver()
    {
    }

	private void BaseSlotsIsOver()
    {
    }

	private void SlotsAdded()
    {
	}

	private void ChestOpened(RewardSO reward)
    {
    }

	protected override void InvokeHideCallback()
    {
    }

	private void CloseChestRoom()
    {
    }

	private void Element_ButtonDownEvent(ChestRoomElementBase element) 
	{
	}
}
