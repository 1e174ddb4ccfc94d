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
    /// As written, the getter always yields 0 and the setter stores nothing.
    /// </summary>
    private int OpenedByButtonCount
    {
        get
        {
            int num = default(int);
            return num;
        }
        set
        {
        }
    }

    public override void Show()
    {
    }

    public override void Hide()
    {
    }

    protected override void Click()
    {
    }

    private void Refresh()
    {
    }

    /// <summary>
    /// Named after the spend settings' OnRefresh event; the handler shape is that event's
    /// subscriber.
    /// </summary>
    private void SpendSettingsOnOnRefresh()
    {
    }

    /// <summary>
    /// Handles the section's OnItemFinishUnlock event.
    /// </summary>
    private void SectionOnItemFinishUnlock()
    {
    }
}
