/*
 * Asks GameManager.Instance to switch to the serialized game state when the button is clicked. It
 * listens only between Show and Hide, so a button on a hidden screen does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGameStateButton : MonoBehaviour, IScreenComponent
{
    [SerializeField] private Button _button;
    [SerializeField] private GameState _switchState;

    public GameState SwitchState => _switchState;

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        _button.onClick.AddListener(OnButtonClicked);
    }

    public void Hide()
    {
        _button.onClick.RemoveListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        GameManager.Instance.SwitchGameState(_switchState);
    }

    private void OnValidate()
    {
        // In the editor, fills the button from this object when it was left empty.
        if (_button == null) _button = GetComponent<Button>();
    }
}
