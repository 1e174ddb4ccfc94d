using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button of the game world (a key of a lock's keypad): pressing and releasing it raise its events.
/// </summary>
public class ClickableGameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public event Action<ClickableGameButton> OnDownEvent;
	public event Action<ClickableGameButton> OnUpEvent;

	public void OnPointerDown(PointerEventData eventData)
	{
		OnDownEvent?.Invoke(this);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		OnUpEvent?.Invoke(this);
	}
}
