/*
 * Forwards each click on the assigned button to EventsManager as the configured key. The listener
 * exists only while this component is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickListener : MonoBehaviour
{
    [SerializeField, Enum(typeof(EventKeys))] private string _key;
    [SerializeField] private Button _button;

    private void OnEnable() => _button.onClick.AddListener(OnButtonClicked);

    private void OnDisable() => _button.onClick.RemoveListener(OnButtonClicked);

    public void OnButtonClicked() => EventsManager.Instance.Send(_key);
}
