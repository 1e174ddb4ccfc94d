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
    private Tweener _fillTween;

    /// <summary>
    /// Read-only view of the completion state.
    /// </summary>
    public bool IsCompleted => _isCompleted;

    /// <summary>
    /// What follows the skin screen that the bar opens itself; the screen holding the bar sets it.
    /// </summary>
    public Action ProgressScreenCallback { get; set; }

    public void Create()
	{
		_addProgressButton.onClick.AddListener(AddProgressButtonClicked);
		_addSkinButton.onClick.AddListener(AddSkinButtonClicked);
	}

	/// <summary>
	/// Reads the skin on offer from the screen's info; with none, the empty look is shown. The bar
	/// is not completed until it is refreshed for this skin.
	/// </summary>
	public void Initialize(ScreenBaseShowInfo info)
	{
		_reward = (info as IUiProgressSkinInfo)?.Reward;
		_isCompleted = false;
		_emptyRewardSwitcher.Switch(_reward == null);
		if (_reward != null)
			_rewardImage.sprite = _reward.Sprite;
	}

	public void Show()
	{
		if (_reward != null)
			RefreshWithAnimation();
	}

	public void Hide()
	{
		_fillTween?.Kill();
	}

	public void ShowProgressScreen(Action callback)
	{
		ScreensManager.Instance.ShowScreen<CommonProgressSkinScreen>(new CommonProgressSkinScreenInfo { Reward = _reward, Callback = callback });
	}

	/// <summary>
	/// Animated counterpart to Refresh, using the fill delay and time above. Under automatic
	/// control a completed bar opens the skin screen.
	/// </summary>
	private void RefreshWithAnimation()
	{
		_fillTween?.Kill();
		_fillTween = DOTween.To(() => _progressImage.fillAmount, x => _progressImage.fillAmount = x, Progress, _animationFillTime)
			.SetDelay(_animationDelayToFill)
			.OnComplete(() =>
			{
				Refresh();
				if (_isAutomaticControl && _isCompleted)
					ShowProgressScreen(ProgressScreenCallback);
			});
	}

	private void Refresh()
	{
		var progress = Progress;
		_progressImage.fillAmount = progress;
		SetText(Mathf.RoundToInt(progress * 100));
		_isCompleted = progress >= 1f;
		_completedProgressSwitcher.Switch(_isCompleted);
		_addProgressButton.interactable = !_isCompleted;
		_addSkinButton.interactable = _isCompleted;
	}

	/// <summary>
	/// The skin's progress toward its target, from 0 to 1.
	/// </summary>
	private float Progress => Mathf.Clamp01(_reward.Progress.Value / _reward.GetSkinProgressInfo(SkinGetType.PercentProgress).Value);

	private void SetText(int value)
	{
		_progressText.text = string.Format(_skinSettings.ProgressTextFormat, value);
	}

	private void AddProgress()
	{
		_reward.Collect(new SkinValue(_skinSettings.ProgressForAdd, SkinGetType.PercentProgress), false);
		RefreshWithAnimation();
	}

	private void AddProgressButtonClicked()
	{
		AdvertisementManager.Instance.ShowVideo(isSuccess =>
		{
			if (isSuccess)
				AddProgress();
		}, _skinSettings.AddProgressAdPlacement);
	}

	private void AddSkinButtonClicked()
	{
		ShowProgressScreen(ProgressScreenCallback);
	}
}
