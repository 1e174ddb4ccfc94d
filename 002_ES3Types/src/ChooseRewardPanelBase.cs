using System;
using System.Runtime.InteropServices;
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChooseRewardPanelBase : MonoBehaviour {
    // Events
    public event Action OnDefaultClaimed; 
    public event Action OnSpecialClaimed;

    public event Action<bool> OnRewardClaimed;
	
	
	/// <summary>
	/// The Optional attribute does not give a C# default value, so C# callers must still pass a
	/// defaultReward argument.
	/// </summary>
	public virtual void Show(RewardSO specialReward, [Optional] RewardSO defaultReward) {
	}
	
	
	public void SimulateSpecialClick() {
	}

	public void SimulateDefaultClick() {
	}

	/// <summary>
	/// With the default value true, both buttons are unsubscribed.
	/// </summary>
	public void UnSubscribeFromButtons(bool unsubscribeDefault = true) {
	}
	
	protected virtual void ConfirmReward(bool isSpecial) {
	}
	
	private void SpecialRewardClicked() {
	}

	private void DefaultRewardClicked() {
	}

	public string GetSpecialText(string value) {
		return default;
	}

	public string GetDefaultText(string value) {
		return default;
	}
	
	[SerializeField]
	protected ClaimRewardButton specialClaim;
	
	[SerializeField]
	protected ClaimRewardButton defaultClaim;

	protected RewardSO defaultReward;

	protected RewardSO specialReward;
	
	/// <summary>
	/// Button text; the format flags below select whether the special or default text is formatted
	/// with a value.
	/// </summary>
	[SerializeField]
	private string specialText;

	[SerializeField]
	private string defaultText;

	[SerializeField]
	private bool isFormatSpecial;

	[SerializeField]
	private bool isFormatDefault;
}
