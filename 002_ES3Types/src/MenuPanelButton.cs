/*
 * Tab button in a menu panel: it raises OnSelected when the game enters the state its
 * ChangeGameStateButton switches to, and its owner toggles the highlight through
 * SwitchSelectionActivity.
 */
using UnityEngine;

public class MenuPanelButton : MonoBehaviour, IScreenComponent
{
    public event System.Action<MenuPanelButton> OnSelected;

    [SerializeField]
    private SwitchableUiImage _selectSwitchableUiImage;
    [SerializeField]
    private ChangeGameStateButton _changeGameStateButton;

    private bool _isSelected = false;

    public void Create()
    {
    }

    /// <summary>
    /// The tab is selected when the game switches to its button's state.
    /// </summary>
    public void Initialize(ScreenBaseShowInfo info)
    {
        // Removing before adding keeps one handler when Initialize is called more than once.
        GameManager.Instance.OnGameStateChanged -= OnGameStateChanged;
        GameManager.Instance.OnGameStateChanged += OnGameStateChanged;
    }

    private void OnGameStateChanged(GameState state)
    {
        // Any other state leaves the selection unchanged.
        if (state == _changeGameStateButton.SwitchState) InvokeSelected();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // This only clears the highlight, and the object stays active.
        SwitchSelectionActivity(false);
    }

    public void SwitchSelectionActivity(bool isActive)
    {
        _isSelected = isActive;
        _selectSwitchableUiImage.Refresh(isActive);
    }

    private void InvokeSelected()
    {
        OnSelected?.Invoke(this);
    }

    private bool IsSelected()
    {
        return _isSelected;
    }
}
