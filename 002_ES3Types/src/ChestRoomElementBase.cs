/*
 * Runs one slot of a chest-room screen. Create must run first to hook the button, and Show resets
 * the slot to closed with the settings' closed sprite. Taps on a closed slot are passed to
 * listeners through OnButtonDownEvent. A reward given to SetRewarded fills the images and text,
 * plays an open sound and runs the collect step. Rewards that implement IHasAmount take the
 * implementation's currency path, whose callback hides the currency switcher element. Other
 * rewards finish at once.
 */
using System;
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

public class ChestRoomElementBase : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private Button _button;
    [SerializeField]
    private Text _text;
    [SerializeField]
    private Image[] _images;
    [SerializeField]
    private GameObjectsSwitcher _openedElementsSwitcher;
    [SerializeField]
    private GameObjectsSwitcher _currencyRewardSwitcher;
    [SerializeField]
    private ChestRoomElementImplementationBase _implementation;
    [SerializeField]
    private SwitchableUiElementBase _openedSwitcherElement;
    [SerializeField]
    private SwitchableUiElementBase _currencySwitcherElement;
    [SerializeField]
    private List<RewardTypeInfo> _rewardTypeInfos;

    /// <summary>
    /// Fallback sound name, used when the reward type's info has no open sound.
    /// </summary>
    public string _openSound;

    public event Action<ChestRoomElementBase> OnButtonDownEvent;

    public int Index { get; set; }

    private bool _isOpened;

    /// <summary>
    /// Besides storing the flag, this switches the opened object set and, if assigned, the opened
    /// switcher element; with no getter, reads go through _isOpened.
    /// </summary>
    private bool IsOpened
    {
        set
        {
            _isOpened = value;
            _openedElementsSwitcher.Switch(value);
            if (_openedSwitcherElement != null)
                _openedSwitcherElement.SwitchActivity(value);
        }
    }

    public void Create()
    {
        _button.onClick.AddListener(ButtonDown);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        SetClosed();
    }

    public void Hide()
    {
    }

    public virtual void SetRewarded(RewardSO reward)
    {
        IsOpened = true;
        SetImageSprite(reward.Sprite);
        _text.text = reward.Text;
        // If no info matches the reward type, Find returns the default struct, whose null
        // OpenSound makes ApplyRewarded fall back to _openSound.
        ApplyRewarded(reward, _rewardTypeInfos.Find(x => x.RewardType == reward.RewardType));
        CollectReward(reward);
    }

    protected virtual void ApplyRewarded(RewardSO reward, RewardTypeInfo info)
    {
        MonetizationFramework.SoundManager.SoundManager.Instance.PlaySfx(string.IsNullOrEmpty(info.OpenSound) ? _openSound : info.OpenSound);
    }

    protected virtual void SetClosed()
    {
        IsOpened = false;
        SetImageSprite(ChestRoomManager.Instance.ChestRoomSettings.ClosedElementSprite);
        _text.text = string.Empty;
        // The currency view comes back only when a later currency reward is collected.
        _currencyRewardSwitcher.Switch(false);
    }

    private void CollectCurrencyReward(RewardSO reward)
    {
        _currencyRewardSwitcher.Switch(true);
        _implementation.CollectReward(true, reward, () =>
        {
            if (_currencySwitcherElement != null)
                _currencySwitcherElement.SwitchActivity(false);
        });
    }

    private void SetImageSprite(Sprite sprite)
    {
        foreach (var image in _images)
            image.sprite = sprite;
    }

    /// <summary>
    /// The manager has already granted the reward; this shows it being collected.
    /// </summary>
    private void CollectReward(RewardSO reward)
    {
        if (reward is IHasAmount)
            CollectCurrencyReward(reward);
        else
            _implementation.CollectReward(false, reward, null);
    }

    private void ButtonDown()
    {
        // An opened slot takes no more taps.
        if (!_isOpened)
            OnButtonDownEvent?.Invoke(this);
    }

    [Serializable]
    protected struct RewardTypeInfo
    {
        public string RewardType;
        public string OpenSound;
    }
}
