/*
 * Popup with a row of tab buttons. Show logs an opened event, sets up each button, highlights the
 * first and closes the popup on any game-state change, while Hide logs a closed event, drops that
 * subscription and clears every highlight. Choosing a tab highlights it and clears the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuPanelPopupBase : PopupBase
{
    [SerializeField]
    private MenuPanelButton[] _menuPanelButtons;

    public override void Show()
    {
        AnalyticsManager.Instance.SendEvent("monetization_type_opened", new Dictionary<string, object> { { "monetization_type", SnakeCaseScreenName } });
        // A null or empty array skips setup, so index 0 is read only when a button exists.
        if (_menuPanelButtons != null && _menuPanelButtons.Length > 0)
        {
            for (int index = 0; index < _menuPanelButtons.Length; ++index)
                _menuPanelButtons[index].Create();
            for (int index = 0; index < _menuPanelButtons.Length; ++index)
                _menuPanelButtons[index].Initialize(null);
            for (int index = 0; index < _menuPanelButtons.Length; ++index)
            {
                // Removing before adding keeps one handler per button across repeated Show calls.
                _menuPanelButtons[index].OnSelected -= PanelButtonOnOnSelected;
                _menuPanelButtons[index].OnSelected += PanelButtonOnOnSelected;
            }
            _menuPanelButtons[0].SwitchSelectionActivity(true);
        }
        GameManager.Instance.OnGameStateChanged -= InstanceOnOnGameStateChanged;
        GameManager.Instance.OnGameStateChanged += InstanceOnOnGameStateChanged;
        base.Show();
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        AnalyticsManager.Instance.SendEvent("monetization_type_closed", new Dictionary<string, object> { { "monetization_type", SnakeCaseScreenName } });
        GameManager.Instance.OnGameStateChanged -= InstanceOnOnGameStateChanged;
        HideAllPanels();
        base.Hide(data);
    }

    private void HideAllPanels()
    {
        for (int index = 0; index < _menuPanelButtons.Length; ++index)
            _menuPanelButtons[index].Hide();
    }

    private void PanelButtonOnOnSelected(MenuPanelButton panelButton)
    {
        for (int index = 0; index < _menuPanelButtons.Length; ++index)
            _menuPanelButtons[index].SwitchSelectionActivity(Equals(panelButton, _menuPanelButtons[index]));
    }

    private void InstanceOnOnGameStateChanged(GameState newState)
    {
        // The popup closes whatever the new state is.
        Hide();
    }
}
