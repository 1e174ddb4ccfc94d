/*
 * A generic shop section that builds its subsections and skin buttons from serialized infos and
 * relays button events as ShopSectionBase events. Create must run before Show, Hide or any button
 * event, because it allocates the lists those use. Selecting a button deselects the others in the
 * section. Unlocks select the unlocked button with haptic and sound feedback and raise
 * OnItemFinishUnlock. While the section is shown, it listens for used-skin changes on the skins
 * handler singleton and refreshes every button.
 */
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using MonetizationFramework.SoundManager;
using TapticPlugin;
using UnityEngine;
using UnityEngine.UI;

public abstract class ShopSection<U, T, SB, SR, SI> : ShopSectionBase, IScreenComponent
    where U : SkinsResourcesHandler<U>, new()
    where T : ShopSubsectionBaseInfo<U, SR, SI>
    where SB : ShopButtonBase<U, SI>
    where SR : SkinRewardSOBase<U, SI>
    where SI : SkinInfo
{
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
    /// Filled by Create and null before it, so Show, Hide and the selection helpers need Create to
    /// have run first.
    /// </summary>
    protected List<ShopButtonBase<U, SI>> _createdButtons;

    protected List<ShopSubsectionBase> _subsections;

    public override string FirstSubsectionName
    {
        get
        {
            // Needs at least one subsection info; with an empty list the indexer throws
            // ArgumentOutOfRangeException.
            return _shopSubsections[0].SubsectionName;
        }
    }

    public override string FirstSkinType
    {
        get
        {
            // Also needs the first subsection to hold at least one skin.
            return _shopSubsections[0].SubsectionSkins[0].SkinType;
        }
    }

    /// <summary>
    /// Builds one subsection per info, titled by its name and as high as its Height, holding one
    /// button per skin.
    /// </summary>
    public void Create()
    {
        _createdButtons = new List<ShopButtonBase<U, SI>>();
        _subsections = new List<ShopSubsectionBase>();

        foreach (T info in _shopSubsections)
        {
            ShopSubsectionBase subsection = Instantiate(_shopSubsectionPrefab, _subsectionsRoot);
            subsection.Initialize(info.SubsectionName);
            // Keeps the prefab's width and replaces only the height. For example, Height 600 gives
            // a block 600 units tall at its existing width.
            subsection.RootRectTransform.sizeDelta = new Vector2(subsection.RootRectTransform.sizeDelta.x, info.Height);
            _subsections.Add(subsection);

            foreach (SR skin in info.SubsectionSkins)
            {
                // Parented under the subsection's elements root, so each button sits inside its
                // own subsection block.
                SB button = Instantiate(_shopButtonPrefab, subsection.ShopElementsRoot);
                button.Initialize(skin);
                // Each button reports selection, unlock and play back to this section, which turns
                // them into section-level events.
                button.OnButtonSelected += CreatedButtonOnOnButtonSelected;
                button.OnUnlockSkin += CreatedButtonOnUnlockSkin;
                button.OnPlayButtonClicked += CreatedButtonOnOnPlayButtonClicked;
                _createdButtons.Add(button);
            }
        }

        // The select button guards its click listener against duplicates on repeated Create calls.
        _selectSectionButton.Create();
        _selectSectionButton.OnSectionButtonClicked += SelectSectionButtonOnOnSectionButtonClicked;
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        _selectSectionButton.Initialize(info);
    }

    /// <summary>
    /// While shown, every button follows the skin put on, wherever it was put on.
    /// </summary>
    public virtual void Show()
    {
        _selectSectionButton.Show();
        _createdButtons.ForEach(x => x.Show());
        // Removed again in Hide, so the refresh runs only while the section is shown.
        SkinsResourcesHandler<U>.Instance.OnChangeUsedSkin += HandlerOnChangeUsedSkin;
    }

    public virtual void Hide()
    {
        SkinsResourcesHandler<U>.Instance.OnChangeUsedSkin -= HandlerOnChangeUsedSkin;
        HideSelectedButtons();
        _selectSectionButton.Hide();
    }

    public override void SwitchSectionActivity(bool isActive)
    {
        _rootSectionObject.SetActive(isActive);
        _selectSectionButton.SwitchActivity(isActive);

        // Deactivating also clears button selection, so a section shown again starts with nothing
        // selected.
        if (!isActive)
            HideSelectedButtons();
    }

    /// <summary>
    /// For subclasses after an unlock completes. It refreshes the button's state first, then
    /// selects it with the section's configured finish-unlock impact and sound.
    /// </summary>
    protected void FinishUnlock(ShopButtonBase<U, SI> button)
    {
        button.RefreshButton();
        SelectButton(button, _finishUnlockImpact, _finishUnlockSound);
        InvokeFinishUnlock();
    }

    private void SelectButton(ShopButtonBase<U, SI> button, ImpactFeedback impact, string sound)
    {
        // Selection, haptic impact and sound run in this order for every unlock-driven select.
        button.SelectButton();
        TapticManager.Instance.Impact(impact);
        SoundManager.Instance.PlaySfx(sound);
    }

    private void HideSelectedButtons()
    {
        _createdButtons.ForEach(x => x.SwitchSelectionState(false));
    }

    private void HandlerOnChangeUsedSkin(ISkinReward skin)
    {
        // Refreshes all buttons, not only the one for the given skin, so the previously used
        // skin's button updates too.
        _createdButtons.ForEach(x => x.RefreshButton());
    }

    private void CreatedButtonOnOnPlayButtonClicked()
    {
        InvokePlay();
    }

    private void CreatedButtonOnOnButtonSelected(ShopButtonBase<U, SI> shopButtonBase)
    {
        _createdButtons.ForEach(x =>
        {
            // The clicked button keeps its own state, every other button is deselected, and then
            // the skin type is reported upward.
            if (x != shopButtonBase)
                x.SwitchSelectionState(false);
        });
        InvokeOnSectionButtonSelected(shopButtonBase.Skin.SkinType);
    }

    private void CreatedButtonOnUnlockSkin(ShopButtonBase<U, SI> button, ImpactFeedback impactFeedback, string sound)
    {
        // Unlike FinishUnlock, this path does not refresh the button and uses the feedback the
        // button passes in.
        SelectButton(button, impactFeedback, sound);
        InvokeFinishUnlock();
    }

    private void SelectSectionButtonOnOnSectionButtonClicked()
    {
        // Raises OnSectionSelectedEvent with this section as the argument.
        SelectSection();
    }
}
