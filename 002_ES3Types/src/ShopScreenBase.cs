/*
 * Runs a shop screen made of several sections, with one section shown and active at a time. Create
 * sets the start section, wires the close and left/right buttons and subscribes to each section's
 * events; Show and Hide then switch the section objects on and off. The section index changes only
 * in the section-selected handler, which also raises OnSectionChanged, while the other section
 * events are passed on as this screen's own events or hide it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
public class ShopScreenBase : ScreenBase
{
    public event Action<ShopSectionBase> OnSectionChanged;
    public event Action OnFinishUnlockItem;
    public event Action OnSectionButtonSelected;

    [SerializeField]
    private List<ShopSectionBase> _sections;

    [SerializeField]
    private int _startSectionIndex;
    [SerializeField]
    private Button _switchSectionRight;
    [SerializeField]
    private Button _switchSectionLeft;
    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private LayoutGroup[] _disabledLayouts;

    protected ShopSectionBase _currentSection;

    public ShopSectionBase CurrentSection => _currentSection;

    private int _currentSectionIndex;

    public override void Create()
    {
        base.Create();
        // _startSectionIndex must be a valid index into _sections. After this,
        // _currentSectionIndex keeps the last selected section, so a later Show reopens that
        // section rather than the start one.
        _currentSection = _sections[_startSectionIndex];
        _currentSectionIndex = _startSectionIndex;

        _closeButton.onClick.AddListener(OnCloseButtonClicked);
        _switchSectionRight.onClick.AddListener(SwitchSectionRight);
        _switchSectionLeft.onClick.AddListener(SwitchSectionLeft);

        // Each Create call adds these handlers again, so a second call would subscribe every
        // handler twice.
        foreach (ShopSectionBase section in _sections)
        {
            section.OnSectionSelectedEvent += ShopSectionOnOnSectionSelectedEvent;
            section.OnItemFinishUnlock += SectionOnOnItemFinishUnlock;
            section.OnSectionButtonSelected += SectionOnOnSectionButtonSelected;
            section.OnPlayEvent += ShopSectionOnOnPlayEvent;
        }
    }

    public override void Show()
    {
        base.Show();
        _currentSection = _sections[_currentSectionIndex];

        foreach (ShopSectionBase section in _sections)
        {
            section.gameObject.SetActive(false);
        }

        _currentSection.gameObject.SetActive(true);
        SelectSection(_currentSectionIndex);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        // Section objects are switched off before base.Hide runs.
        foreach (ShopSectionBase section in _sections)
        {
            section.gameObject.SetActive(false);
        }

        base.Hide(data);
    }

    #region Methods

    /// <summary>
    /// Closing goes back to the screen the shop was opened from, and leaves the Shop state for the
    /// menu's.
    /// </summary>
    protected virtual void CloseShop()
    {
        ScreensManager.Instance.SwitchToPreviousScreen();
        GameManager.Instance.SwitchGameState(GameState.Menu);
    }


    protected virtual void ShopSectionOnOnSectionSelectedEvent(ShopSectionBase section)
    {
        // Sections are matched by reference. A section not in the list changes nothing, and a
        // section listed twice runs the body for each match, so the last index is kept.
        for (var i = 0; i < _sections.Count; i++)
        {
            if (section == _sections[i])
            {
                _currentSectionIndex = i;
                _currentSection = _sections[i];
                SelectSection(i);

                OnSectionChanged?.Invoke(_currentSection);
            }
        }
    }

    protected virtual void SectionOnOnItemFinishUnlock()
    {
        OnFinishUnlockItem?.Invoke();
    }

    protected virtual void SectionOnOnSectionButtonSelected(string skinType)
    {
        // The skin type string is dropped, so listeners only learn that a section button was
        // picked.
        OnSectionButtonSelected?.Invoke();
    }

    #endregion

    #region Event methods

    private void SelectSection(int index)
    {
        // Every section is switched off first so that only the chosen one ends up active.
        HideAllSections();

        _sections[index].SwitchSectionActivity(true);
    }

    private void HideAllSections()
    {
        foreach (ShopSectionBase section in _sections)
        {
            section.SwitchSectionActivity(false);
        }
    }

    private void ShopSectionOnOnPlayEvent()
    {
        // A play request from any section hides the shop without the game-state switch that
        // CloseShop makes.
        Hide();
    }

    private void OnCloseButtonClicked()
    {
        CloseShop();
    }

    private void SwitchSectionLeft()
    {
        // Adding Count before the modulo keeps the index non-negative, because C# % keeps the sign
        // of the dividend. With three sections, index 0 gives (0 + 3 - 1) % 3 = 2. The neighbour
        // is only asked to select itself, and _currentSectionIndex moves only if that reaches
        // ShopSectionOnOnSectionSelectedEvent.
        _sections[(_currentSectionIndex + _sections.Count - 1) % _sections.Count].SelectSection();
    }

    private void SwitchSectionRight()
    {
        // This wraps from the last section to the first: with three sections, index 2 gives 3 % 3
        // = 0.
        _sections[(_currentSectionIndex + 1) % _sections.Count].SelectSection();
    }

    #endregion
}
