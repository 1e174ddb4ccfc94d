/*
 * Shows one skin reward in a character preview. Show and Hide add and remove the two button
 * listeners. Either button hides the screen and then runs the show info's callback after a delay.
 * The get button first needs a successful rewarded ad, which collects the skin and puts it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonProgressSkinScreen : ScreenBase
{
    [SerializeField]
    private CharacterSkinController _characterSkinController;
    [SerializeField]
    private Button _getButton;
    [SerializeField]
    private Button _skipButton;
    [SerializeField]
    private string _addSkinAdPlacement;
    [SerializeField]
    private float _invokeDelay;

    private ISkinReward _reward;
    private CommonProgressSkinScreenInfo _showInfo;

    public override void Initialize(ScreenBaseShowInfo data)
	{
		base.Initialize(data);
		// The cast throws unless data is a CommonProgressSkinScreenInfo. The info is kept so its
		// callback can still run after the screen hides.
		_showInfo = (CommonProgressSkinScreenInfo)data;
		_reward = _showInfo.Reward;
		_characterSkinController.SetSkin(_reward.SkinInfo);
	}

	public override void Show()
	{
		_getButton.onClick.AddListener(GetButtonClicked);
		_skipButton.onClick.AddListener(SkipButtonClicked);
		base.Show();
	}

	public override void Hide([System.Runtime.InteropServices.Optional] ScreenBaseHideInfo data)
	{
		// Removing the listeners here pairs with AddListener in Show, so reopening the screen does
		// not stack handlers and fire each click twice.
		_getButton.onClick.RemoveListener(GetButtonClicked);
		_skipButton.onClick.RemoveListener(SkipButtonClicked);
		base.Hide(data);
	}

	private void SkipButtonClicked()
	{
		Hide();
		DelayManager.Instance.ExecuteInTime(_invokeDelay, InvokeCallback);
	}

	/// <summary>
	/// The skin is taken after a rewarded ad: collected and put on. A failed ad keeps the screen.
	/// </summary>
	private void GetButtonClicked()
	{
		AdvertisementManager.Instance.ShowVideo(isSuccess =>
		{
			if (!isSuccess)
				return;

			_reward.Collect();
			_reward.Use();
			Hide();
			DelayManager.Instance.ExecuteInTime(_invokeDelay, InvokeCallback);
		}, _addSkinAdPlacement);
	}

	private void InvokeCallback()
	{
		// A null callback means nothing runs after the screen.
		_showInfo.Callback?.Invoke();
	}
}
