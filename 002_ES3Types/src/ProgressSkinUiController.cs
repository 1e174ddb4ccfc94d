using System;

using DG.Tweening;

using Sirenix.OdinInspector;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a progress bar that fills toward a reward skin.
/// </summary>
public class ProgressSkinUiController : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private Image _progressImage;
    [SerializeField]
    private Image _rewardImage;
    [SerializeField]
    private Text _progressText;
    [SerializeField]
    private GameObjectsSwitcher _completedProgressSwitcher;
    [SerializeField]
    private Button _addProgressButton;
    [SerializeField]
    private Button _addSkinButton;
    /// <summary>
    /// Toggles whether the controller drives the flow itself.
    /// </summary>
    [SerializeField]
    private bool _isAutomaticControl;
    /// <summary>
    /// Delay, in seconds, before the fill animation starts.
    /// </summary>
    [SerializeField]
    private float _animationDelayToFill;
    /// <summary>
    /// Length, in seconds, of the fill tween.
    /// </summary>
    [SerializeField]
    private float _animationFillTime;
    [SerializeField]
    private GameObjectsSwitcher _emptyRewardSwitcher;
    [SerializeField]
    private CommonProgressSkinScreen _progressSkinScreen;
    [SerializeField]
    private ProgressSkinSettings _skinSettings;

    private ISkinReward _reward;
    private bool _isCompleted;

    /// <summary>
    /// Read-only view of the completion state.
    /// </summary>
    public bool IsCompleted => _isCompleted;

    public void Create()
	{
	}

	public void Initialize(ScreenBaseShowInfo info)
	{
	}

	public void Show()
	{
	}

	public void Hide()
	{
	}

	public void ShowProgressScreen(Action callback)
	{
	}

	/// <summary>
	/// Animated counterpart to Refresh, using the fill delay and time above.
	/// </summary>
	private void RefreshWithAnimation()
	{
	}

	private void Refresh()
	{
	}

	private void SetText(int value)
	{
	}

	private void AddProgress()
	{
	}

	private void AddProgressButtonClicked()
	{
	}

	private void AddSkinButtonClicked()
	{
	}
}
