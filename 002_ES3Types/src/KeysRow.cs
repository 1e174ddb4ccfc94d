using UnityEngine;

public class KeysRow : MonoBehaviour
{
    [SerializeField] private SwitchableUiElementBase[] _switchableKeysElements;

    /// <summary>
    /// isAnimate defaults to false, so the count is set without animation unless asked.
    /// </summary>
    public void SetKeysCount(int count, bool isAnimate = false)
    {
        for (var i = 0; i < _switchableKeysElements.Length; i++)
            _switchableKeysElements[i].SwitchActivity(i < count);
    }
}
