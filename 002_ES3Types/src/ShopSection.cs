using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using TapticPlugin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Generic section tying one resource handler U to its subsection infos T, button prefab SB, reward
/// assets SR and skin info SI. U must be self-referencing and constructible.
/// </summary>
public abstract class ShopSection<U, T, SB, SR, SI> : ShopSectionBase, IScreenComponent
    where U : SkinsResourcesHandler<U>, new()
    where T : ShopSubsectionBaseInfo<U, SR, SI>
    where SB : ShopButtonBase<U, SI>
    where SR : SkinRewardSOBase<U, SI>
    where SI : SkinInfo
{
    /// <summary>
    /// Each entry describes one subsection; the order here is the order subsections are listed.
    /// </summary>
    [SerializeField]
    private List<T> _shopSubsections;

    [SerializeField]
    private SB _shopButtonPrefab;

    [SerializeField]
    private ShopSubsectionBase _shopSubsectionPrefab;

    [SerializeField]
    private GameObject _rootSectionObject;

    [SerializeField]
    private Transform _subsectionsRoot;

    [SerializeField]
    private ImpactFeedback _finishUnlockImpact;

    [SerializeField]
    [Enum(typeof(SoundType))]
    public string _finishUnlockSound;

    [SerializeField]
    private SelectShopSectionButton _selectSectionButton;

    [SerializeField]
    private ResourceDeepLinkImplementation _defaultDeepLinkSkin;

    /// <summary>
    /// Buttons created from _shopButtonPrefab; typed by the base so the handlers can take any
    /// button of this handler.
    /// </summary>
    protected List<ShopButtonBase<U, SI>> _createdButtons;

    protected List<ShopSubsectionBase> _subsections;

    /// <summary>
    /// As written, this override always yields null, like the base property.
    /// </summary>
    public override string FirstSubsectionName
    {
        get
        {
            return null;
        }
    }

    public override string FirstSkinType
    {
        get
        {
            return null;
        }
    }

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

    public override void SwitchSectionActivity(bool isActive)
    {
    }

    /// <summary>
    /// Takes a single button so unlock completion is handled per item.
    /// </summary>
    protected void FinishUnlock(ShopButtonBase<U, SI> button)
    {
    }

    /// <summary>
    /// Impact and sound are passed in so each caller can choose its own feedback; FinishUnlock has
    /// its own fields for that.
    /// </summary>
    private void SelectButton(ShopButtonBase<U, SI> button, ImpactFeedback impact, string sound)
    {
    }

    private void HideSelectedButtons()
    {
    }

    private void CreatedButtonOnOnPlayButtonClicked()
    {
    }

    private void CreatedButtonOnOnButtonSelected(ShopButtonBase<U, SI> shopButtonBase)
    {
    }

    private void CreatedButtonOnUnlockSkin(ShopButtonBase<U, SI> button, ImpactFeedback impactFeedback, string sound)
    {
    }

    /// <summary>
    /// Handles the select button's click for this section.
    /// </summary>
    private void SelectSectionButtonOnOnSectionButtonClicked()
    {
    }
}
