using System;
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chest slot on the screen; reports presses through OnButtonDownEvent.
/// </summary>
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
    /// <summary>
    /// Per-type data passed to ApplyRewarded for the revealed reward.
    /// </summary>
    [SerializeField]
    private List<RewardTypeInfo> _rewardTypeInfos;

    public string _openSound;

    /// <summary>
    /// Raised with this element, so one listener can serve every slot.
    /// </summary>
    public event Action<ChestRoomElementBase> OnButtonDownEvent;

    /// <summary>
    /// Position of the slot, set from outside.
    /// </summary>
    public int Index { get; set; }

    private bool IsOpened
    {
        set
        {
        }
    }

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

    /// <summary>
    /// Entry point for revealing a reward; subclasses may override it.
    /// </summary>
    public virtual void SetRewarded(RewardSO reward)
    {
    }

    protected virtual void ApplyRewarded(RewardSO reward, RewardTypeInfo info)
    {
    }

    protected virtual void SetClosed()
    {
    }

    private void CollectCurrencyReward(RewardSO reward)
    {
    }

    private void SetImageSprite(Sprite sprite)
    {
    }

    private void CollectReward(RewardSO reward)
    {
    }

    [Serializable]
    protected struct RewardTypeInfo
    {
        public string RewardType;
        public string OpenSound;
    }
}
