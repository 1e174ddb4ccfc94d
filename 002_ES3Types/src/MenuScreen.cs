/*
 * Main menu: Show attaches handlers to the Start, Settings and hub buttons, and Hide detaches the
 * same three, so repeated shows leave one handler per button. Start opens the game screen marked
 * as a first show, Settings toggles a settings panel found among the menu's children, and the hub
 * button opens a monetization example screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : ScreenBase
{
    [SerializeField] private Button _startButton;
    [SerializeField] private Button _settingsButton;
    [SerializeField] private Button _hubButton;

    public override void Show()
    {
        base.Show();

        _startButton.onClick.AddListener(OnStartButtonClicked);
        _settingsButton.onClick.AddListener(OnSettingsButtonClicked);
        _hubButton.onClick.AddListener(OnMonetizationButtonClicked);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _startButton.onClick.RemoveListener(OnStartButtonClicked);
        _settingsButton.onClick.RemoveListener(OnSettingsButtonClicked);
        _hubButton.onClick.RemoveListener(OnMonetizationButtonClicked);
        base.Hide(data);
    }

    /// <summary>
    /// Only toggles the button's visibility and leaves its listener alone, so a hidden button still
    /// has its handler attached while the menu is shown.
    /// </summary>
    public void SetActiveSettingsButton(bool isActive)
    {
        _settingsButton.gameObject.SetActive(isActive);
    }

    private void OnStartButtonClicked()
    {
        // Starting from the menu always passes IsFirstShow as true.
        GameManager.Instance.ShowGameScreen(new GameScreeenShowInfo
        {
            IsFirstShow = true
        });
    }

    /// <summary>
    /// Opens the hub of the monetization example screens.
    /// </summary>
    private void OnMonetizationButtonClicked()
    {
        ScreensManager.Instance.ShowScreen<Monetization.Example.MonetizationUiScreen>();
    }

    /// <summary>
    /// The settings panel sits under the menu; a menu without one has nothing to open.
    /// </summary>
    private void OnSettingsButtonClicked()
    {
        GetComponentInChildren<AnimatedSettingsComponent>(true)?.SwitchSettingsAvailability();
    }
}
