using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : ScreenBase
{
    [SerializeField] private Button _startButton;
    [SerializeField] private Button _settingsButton;

    public override void Show()
    {
        base.Show();

        // Listeners live only while the menu is shown; Hide removes them.
        _startButton.onClick.AddListener(OnStartButtonClicked);
        _settingsButton.onClick.AddListener(OnSettingsButtonClicked);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _startButton.onClick.RemoveListener(OnStartButtonClicked);
        _settingsButton.onClick.RemoveListener(OnSettingsButtonClicked);
        base.Hide(data);
    }

    /// <summary>
    /// Lets other code hide the settings entry without touching listeners.
    /// </summary>
    public void SetActiveSettingsButton(bool isActive)
    {
        _settingsButton.gameObject.SetActive(isActive);
    }

    private void OnStartButtonClicked()
    {
        // The menu start is always flagged as the first show of the game screen.
        GameManager.Instance.ShowGameScreen(new GameScreeenShowInfo
        {
            IsFirstShow = true
        });
    }

    private void OnSettingsButtonClicked()
    {
        
    }
}
