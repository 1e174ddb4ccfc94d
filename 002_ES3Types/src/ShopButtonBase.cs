using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Shop button for one skin reward, raising select, unlock and play events for the owning screen.
/// </summary>
public class ShopButtonBase<U, SI> : MonoBehaviour where U : SkinsResourcesHandler<U>, new()
	where SI : SkinInfo
{
	[SerializeField]
	private Transform _rootTransform;
	[SerializeField]
	private Image _skinImage;
	[SerializeField]
	private SwitchableUiElementBase _switchableUiBackground;
	[SerializeField]
	private Button _selectButton;
	[SerializeField]
	protected Button _actionButton;
	[SerializeField]
	protected ShopButtonInfoPanelBase _infoPanel;
	[SerializeField]
	protected GameObject _buttomRoot;
	[SerializeField]
	private TweenInfo _findAnimationInfo;
	[SerializeField]
	private CanvasGroup _findCanvasGroup;
	[SerializeField]
	private SwitchableUiImageElement _skinImageActivitySwitcher;
	[SerializeField]
	private Vector3 _selectionOffset;
	[SerializeField]
	private GameObjectsSwitcher _selectionSwither;
	/// <summary>
	/// Select feedback pairs with _selectSound; open feedback pairs with _openImpact and
	/// _openSound.
	/// </summary>
	[SerializeField]
	private TapticPlugin.ImpactFeedback _selectImpact;
	[SerializeField]
	public string _selectSound;
	[SerializeField]
	private TapticPlugin.ImpactFeedback _openImpact;
	[SerializeField]
	public string _openSound;

	/// <summary>
	/// Assigned through Initialize; CanSelect reads it when active, so an active button needs it
	/// set first.
	/// </summary>
	protected SkinRewardSOBase<U, SI> _skin;
	protected bool _isActive;
	private Tweener _findTweener;

	public event Action OnPlayButtonClicked;
	public event Action<ShopButtonBase<U, SI>> OnButtonSelected;
	/// <summary>
	/// Passes the button with the open impact and sound, so the listener plays the feedback.
	/// </summary>
	public event Action<ShopButtonBase<U, SI>, TapticPlugin.ImpactFeedback, string> OnUnlockSkin;
	public bool IsActive => this._isActive;
	public SkinRewardSOBase<U, SI> Skin => this._skin;

	/// <summary>
	/// Subclasses may override; an inactive button always counts as selectable here.
	/// </summary>
	protected virtual bool CanSelect => !this._isActive || this._skin.IsUnlocked || this._skin.IsAdUnlocked;

	public void Initialize(SkinRewardSOBase<U, SI> skin)
	{
	}

	public void Show()
	{
	}

	public void RefreshButton()
	{
	}

	public void Hide()
	{
	}

	public virtual void SwitchSelectionState(bool isSelected)
	{
	}

	public void PlayFindAnimation()
	{
	}

	public virtual void SelectButton(bool isManualSelect = false)
	{
	}

	protected virtual void UpdateButton()
	{
	}

	protected virtual void MakeActionWithButton()
	{
	}

	protected virtual void UpdateButtonLocked()
	{
	}

	protected virtual void UpdateButtonUnlocked(bool isOverride = false)
	{
	}

	protected virtual void UpdateButtonUsed(bool isOverride = false)
	{
	}

	private void OnSelectButtonClicked()
	{
	}

	private void OnActionButtonClicked()
	{
	}
}
