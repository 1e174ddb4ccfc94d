using UnityEngine;
using UnityEngine.UI;

public class ChangeGameStateButton : MonoBehaviour, IScreenComponent
{
    [SerializeField] private Button _button;
    [SerializeField] private GameState _switchState;

    public GameState SwitchState => new GameState();

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    private void OnButtonClicked()
    {
    }

    /// <summary>
    /// Unity calls OnValidate in the editor when the script loads or an inspector value changes.
    /// </summary>
    private void OnValidate()
    {
    }
}
