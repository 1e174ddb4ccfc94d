/*
 * Sends one event key through EventsManager when a pointer is pressed on this object, and a second
 * key when the pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPointerListener : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    [SerializeField, Enum(typeof(EventKeys))] private string _downKey;
    [SerializeField, Enum(typeof(EventKeys))] private string _upKey;

    public void OnPointerDown(PointerEventData eventData) => EventsManager.Instance.Send(_downKey);

    public void OnPointerUp(PointerEventData eventData) => EventsManager.Instance.Send(_upKey);
}
