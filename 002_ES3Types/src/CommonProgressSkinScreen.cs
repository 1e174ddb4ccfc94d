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
    /// <summary>
    /// Ad placement identifier used when the skin is taken through an ad.
    /// </summary>
    [SerializeField]
    private string _addSkinAdPlacement;
    /// <summary>
    /// Delay, in seconds, before the callback is invoked.
    /// </summary>
    [SerializeField]
    private float _invokeDelay;

    private ISkinReward _reward;
    private CommonProgressSkinScreenInfo _showInfo;

    public override void Initialize(ScreenBaseShowInfo data)
	{
	}

	public override void Show()
	{
	}

	/// <summary>
	/// Optional lets callers omit the hide data.
	/// </summary>
	public override void Hide([System.Runtime.InteropServices.Optional] ScreenBaseHideInfo data)
	{
	}

	private void SkipButtonClicked()
	{
	}

	private void GetButtonClicked()
	{
	}

	private void InvokeCallback()
	{
	}
}
