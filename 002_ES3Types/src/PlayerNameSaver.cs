/*
 * Binds an input field to StatisticsManager's player name: Show fills the field and then listens
 * for edits, and Hide drops the listener and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameSaver : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private InputField _inputField;

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        string playerName = StatisticsManager.Instance.PlayerName;
        // A null name leaves the field's current text in place.
        if (playerName != null)
           _inputField.text = playerName;
        // The listener is attached after the text is set, so filling the field does not write the
        // name back.
        _inputField.onValueChanged.RemoveAllListeners();
        _inputField.onValueChanged.AddListener(OnPlayerChangeName);
    }

    public void Hide()
    {
        _inputField.onValueChanged.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    private void OnPlayerChangeName(string playerName)
    {
        // Every keystroke writes the name and saves.
        StatisticsManager.Instance.PlayerName = playerName;
    }

    private void OnValidate()
    {
        if (_inputField == null)
            _inputField = GetComponent<InputField>();
    }
}
