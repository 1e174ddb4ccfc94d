/*
 * Offers a choice between a special reward and an optional default reward through two claim
 * buttons. Show stores both rewards, clears the pick and passes each button its click handler. A
 * click goes through ConfirmReward, which records the reward, re-shows the buttons with no
 * callback, and raises the matching special or default event before OnRewardClaimed. Stop does the
 * same re-showing and returns whatever was picked.
 */
using System;
using System.Runtime.InteropServices;
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChooseRewardPanelBase : MonoBehaviour {
    // Events
    public event Action OnDefaultClaimed; 
    public event Action OnSpecialClaimed;

    public event Action<bool> OnRewardClaimed;
	
	
	public virtual void Show(RewardSO specialReward, [Optional] RewardSO defaultReward) {
		this.specialReward = specialReward;
		this.defaultReward = defaultReward;
		pickedReward = null;

		specialClaim.Show(SpecialRewardClicked, GetSpecialText(specialReward.Text));
		// Without a default reward only the special button is offered.
		if (defaultReward != null)
			defaultClaim.Show(DefaultRewardClicked, GetDefaultText(defaultReward.Text));
		else
			defaultClaim.Hide();
	}
	
	
	public void SimulateSpecialClick() {
		specialClaim.SimulateClick();
	}

	public void SimulateDefaultClick() {
		defaultClaim.SimulateClick();
	}

	public void UnSubscribeFromButtons(bool unsubscribeDefault = true) {
		// Reuses Show with a null callback and the same text, so the labels stay while no handler
		// is passed; Show must have run first, since specialReward is dereferenced here.
		specialClaim.Show(null, GetSpecialText(specialReward.Text));
		if (unsubscribeDefault && defaultReward != null)
			defaultClaim.Show(null, GetDefaultText(defaultReward.Text));
	}

	/// <summary>
	/// Stops the choice: the buttons take no more clicks, and the picked reward (null when none)
	/// is returned.
	/// </summary>
	public RewardSO Stop() {
		UnSubscribeFromButtons();
		return pickedReward;
	}
	
	protected virtual void ConfirmReward(bool isSpecial) {
		pickedReward = isSpecial ? specialReward : defaultReward;
		UnSubscribeFromButtons();

		if (isSpecial)
			OnSpecialClaimed?.Invoke();
		else
			OnDefaultClaimed?.Invoke();
		OnRewardClaimed?.Invoke(isSpecial);
	}
	
	private void SpecialRewardClicked() {
		ConfirmReward(true);
	}

	private void DefaultRewardClicked() {
		ConfirmReward(false);
	}

	public string GetSpecialText(string value) {
		// With formatting on, value is inserted at the template's placeholder, e.g. "Get {0}" with
		// "100 coins" gives "Get 100 coins"; otherwise value is ignored.
		return isFormatSpecial ? string.Format(specialText, value) : specialText;
	}

	public string GetDefaultText(string value) {
		return isFormatDefault ? string.Format(defaultText, value) : defaultText;
	}
	
	[SerializeField]
	protected ClaimRewardButton specialClaim;
	
	[SerializeField]
	protected ClaimRewardButton defaultClaim;

	protected RewardSO defaultReward;

	protected RewardSO specialReward;

	private RewardSO pickedReward;
	
	[SerializeField]
	private string specialText;

	[SerializeField]
	private string defaultText;

	[SerializeField]
	private bool isFormatSpecial;

	[SerializeField]
	private bool isFormatDefault;
}
