/*
 * Binds one skin to a shop entry. Initialize stores the skin, wires both buttons and draws the
 * state. The action button buys, equips or starts play depending on the skin's state, then
 * redraws. Locked skins get a dimmed background and image plus a price, while the other states
 * clear the price. Selection raises OnButtonSelected so a container can react, and
 * PlayFindAnimation fades a canvas group in.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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
	[SerializeField]
	private TapticPlugin.ImpactFeedback _selectImpact;
	[SerializeField]
	public string _selectSound;
	[SerializeField]
	private TapticPlugin.ImpactFeedback _openImpact;
	[SerializeField]
	public string _openSound;

	protected SkinRewardSOBase<U, SI> _skin;
	protected bool _isActive;
	private Tweener _findTweener;

	public event Action OnPlayButtonClicked;
	public event Action<ShopButtonBase<U, SI>> OnButtonSelected;
	public event Action<ShopButtonBase<U, SI>, TapticPlugin.ImpactFeedback, string> OnUnlockSkin;
	public bool IsActive => this._isActive;
	public SkinRewardSOBase<U, SI> Skin => this._skin;
	protected SkinInfo SkinInfo => this._skin.SkinInfo;
	/// <summary>
	/// The skin's MainCurrency target is its price.
	/// </summary>
	protected int Price => (int)(this._skin.GetSkinInfo(SkinGetType.MainCurrency)?.Value ?? 0f);

	// A skin with no main-currency price is won otherwise and is not sold.
	protected bool IsSold => this._skin.GetSkinInfo(SkinGetType.MainCurrency) != null;

	/// <summary>
	/// An inactive button always passes. An active one passes only once its skin is collected or
	/// its ad progress is complete.
	/// </summary>
	protected virtual bool CanSelect => !this._isActive || this._skin.IsCollected || this._skin.IsProgressCompleted(SkinGetType.Ads);

	/// <summary>
	/// Must run before Show, RefreshButton or any click, since UpdateButton reads _skin. Calling it
	/// again adds the click listeners a second time, so each click would then run its handler
	/// twice.
	/// </summary>
	public void Initialize(SkinRewardSOBase<U, SI> skin)
	{
		this._skin = skin;
		this._isActive = true;
		this._skinImage.sprite = skin.Sprite;
		this._selectButton.onClick.AddListener(this.OnSelectButtonClicked);
		this._actionButton.onClick.AddListener(this.OnActionButtonClicked);
		this.UpdateButton();
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		this.RefreshButton();
	}

	public void RefreshButton()
	{
		this.UpdateButton();
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public virtual void SwitchSelectionState(bool isSelected)
	{
		this._selectionSwither.Switch(isSelected);
		// A selected button's root moves to the configured offset, and deselecting puts it back at
		// its local origin.
		this._rootTransform.localPosition = isSelected ? this._selectionOffset : Vector3.zero;
	}

	public void PlayFindAnimation()
	{
		// Killing the running tween first keeps two tweens from writing alpha at once when the
		// animation restarts.
		this._findTweener?.Kill();
		this._findCanvasGroup.alpha = 0f;
		// Fades alpha from zero to the configured value over the configured duration, shaped by
		// its curve.
		this._findTweener = DOTween.To(() => this._findCanvasGroup.alpha, x => this._findCanvasGroup.alpha = x, this._findAnimationInfo.Value, this._findAnimationInfo.Duration).SetEase(this._findAnimationInfo.Curve);
	}

	public virtual void SelectButton(bool isManualSelect = false)
	{
		if (!this.CanSelect)
			return;
		this.SwitchSelectionState(true);
		this.OnButtonSelected?.Invoke(this);
	}

	protected virtual void UpdateButton()
	{
		SkinState state = this._skin.CurrentSkinState;
		// Background and image are dimmed only for Locked. Any state other than Locked or Unlocked
		// is drawn as used.
		this._switchableUiBackground.SwitchActivity(state != SkinState.Locked);
		this._skinImageActivitySwitcher.SwitchActivity(state != SkinState.Locked);
		if (state == SkinState.Locked)
			this.UpdateButtonLocked();
		else if (state == SkinState.Unlocked)
			this.UpdateButtonUnlocked();
		else
			this.UpdateButtonUsed();
	}

	/// <summary>
	/// A locked skin is bought for its price (one with no price is not sold), an unlocked one is put
	/// on, a used one starts play.
	/// </summary>
	protected virtual void MakeActionWithButton()
	{
		switch (this._skin.CurrentSkinState)
		{
			case SkinState.Locked:
				// An unsold skin never reaches TrySpend. If the spend fails, the method returns
				// before Collect, the unlock event and the redraw, so nothing changes.
				if (!this.IsSold || !Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.TrySpend(this.Price))
					return;
				this._skin.Collect();
				this.OnUnlockSkin?.Invoke(this, this._openImpact, this._openSound);
				break;
			case SkinState.Unlocked:
				this._skin.Use(true);
				break;
			default:
				this.OnPlayButtonClicked?.Invoke();
				break;
		}
		// Redraws so the button shows the state the action just changed.
		this.RefreshButton();
	}

	protected virtual void UpdateButtonLocked()
	{
		this.UpdatePrice();
	}

	protected virtual void UpdateButtonUnlocked(bool isOverride = false)
	{
		this._infoPanel.SetTextPanel(TextPanelTypes.PriceMainCurrency, null);
	}

	protected virtual void UpdateButtonUsed(bool isOverride = false)
	{
		this._infoPanel.SetTextPanel(TextPanelTypes.PriceMainCurrency, null);
	}

	protected void UpdatePrice()
	{
		// Price is the MainCurrency value cast to int, so a value of 99.9 shows as 99. Unsold
		// skins pass null, as the unlocked and used states do.
		this._infoPanel.SetTextPanel(TextPanelTypes.PriceMainCurrency, this.IsSold ? this.Price.ToString() : null);
	}

	/// <summary>
	/// Clicks always count as manual selections.
	/// </summary>
	private void OnSelectButtonClicked()
	{
		this.SelectButton(true);
	}

	private void OnActionButtonClicked()
	{
		this.MakeActionWithButton();
	}
}
