/*
 * Relays the EventSystem's pointer down, up and click callbacks on this object as parameterless C#
 * events; the event data is dropped, and a callback with no subscribers does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
	
	public event System.Action EventPointerDown;

	public event System.Action EventPointerUp;

	public event System.Action EventPointerClick;

	public void OnPointerDown(PointerEventData eventData) {
		EventPointerDown?.Invoke();
	}

	public void OnPointerUp(PointerEventData eventData) {
		EventPointerUp?.Invoke();
	}

	public void OnPointerClick(PointerEventData eventData) {
		EventPointerClick?.Invoke();
	}
}
