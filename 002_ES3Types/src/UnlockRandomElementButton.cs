using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button that unlocks a random locked item of _section, paid through _spendSettings.
/// </summary>
public class UnlockRandomElementButton : ButtonBase
{
    [SerializeField]
    private ShopSectionBase _section;

    [SerializeField]
    private Text _unlockRandomText;

    [SerializeField]
    private SwitchableUiElementBase _switchable;

    [SerializeField]
    private SpendSettingsBase _spendSettings;

    /// <summary>
    /// How many items this button has unlocked, kept per section.
    /// </summary>
    private int OpenedByButtonCount
    {
        get
        {
            return PlayerPrefs.GetInt(OpenedByButtonKey);
        }
        set
        {
            PlayerPrefs.SetInt(OpenedByButtonKey, value);
        }
    }

    private string OpenedByButtonKey => "opened_by_button_" + _section.SectionKey;

    public override void Show()
    {
        base.Show();
        _spendSettings.Initialize();
        _spendSettings.OnRefresh += SpendSettingsOnOnRefresh;
        _section.OnItemFinishUnlock += SectionOnItemFinishUnlock;
        Refresh();
    }

    public override void Hide()
    {
        base.Hide();
        _spendSettings.OnRefresh -= SpendSettingsOnOnRefresh;
        _section.OnItemFinishUnlock -= SectionOnItemFinishUnlock;
        _spendSettings.Dispose();
    }

    protected override void Click()
    {
        _spendSettings.TrySpend(isSuccess =>
        {
            if (!isSuccess)
                return;
            _section.UnlockRandom();
            OpenedByButtonCount++;
        });
    }

    /// <summary>
    /// The label shows the price; the button works while it can be paid and something is locked.
    /// </summary>
    private void Refresh()
    {
        _unlockRandomText.text = _spendSettings.Text;
        bool isActive = _spendSettings.CanSpend && _section.LockedButtonsCount > 0;
        _switchable.SwitchActivity(isActive);
        button.interactable = isActive;
    }

    /// <summary>
    /// Named after the spend settings' OnRefresh event; the handler shape is that event's
    /// subscriber.
    /// </summary>
    private void SpendSettingsOnOnRefresh()
    {
        Refresh();
    }

    /// <summary>
    /// Handles the section's OnItemFinishUnlock event, raised for this button's unlocks and the
    /// item buttons' purchases alike.
    /// </summary>
    private void SectionOnItemFinishUnlock()
    {
        Refresh();
    }
}
