/*
 * Turns presses, drags and releases of the pointer on this object into events. The press fixes a
 * start point, and each drag reports two things: the step since the previous drag, and the
 * distance and direction from that start.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Reads the pointer over its area: press, drag and release, with the drag measured from the
/// press.
/// </summary>
public class CommonInputReader : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public event Action<Vector2> OnPointerDownEvent;
    public event Action OnPointerUpEvent;
    public event Action<NewInputInfo> OnDragEvent;

    private Vector2 _startPosition;
    private Vector2 _lastPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Both points reset here, so the first drag's FrameDelta is measured from the press.
        _startPosition = _lastPosition = eventData.position;
        OnPointerDownEvent?.Invoke(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A press at (100,100) and a drag to (130,140) give fromStart (30,40), so Magnitude is 50
        // and Direction is (0.6,0.8).
        Vector2 fromStart = eventData.position - _startPosition;
        var info = new NewInputInfo
        {
            MousePosition = eventData.position,
            FrameDelta = eventData.position - _lastPosition,
            Direction = fromStart.normalized,
            Magnitude = fromStart.magnitude
        };
        // This is updated only after info is built, so the next FrameDelta spans exactly one drag
        // step.
        _lastPosition = eventData.position;
        OnDragEvent?.Invoke(info);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpEvent?.Invoke();
    }
}
