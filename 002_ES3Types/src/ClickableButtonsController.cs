/*
 * Turns left-mouse presses on colliders in the clickable layers into pointer-down and pointer-up
 * calls on ClickableGameButton components. Initialize creates the pressed list and turns tracking
 * on; Dispose turns it off and releases any buttons still held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClickableButtonsController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
    [SerializeField]
    [Enum(typeof(ClickableLayer))]
    private string[] _clickableLayers;
    [SerializeField]
    private float _rayDistance;
    /// <summary>
    /// Stays false until Initialize, so Update ignores input before then and after Dispose.
    /// </summary>
    private bool _canTrackClick;
    private List<ClickableGameButton> _pressedButtons;

    /// <summary>
    /// A press hits the first collider on the clickable layers under the pointer; a release goes to
    /// every button pressed since.
    /// </summary>
    private void Update()
    {
        if (!_canTrackClick) return;
        if (Input.GetMouseButtonDown(0)
            && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, _rayDistance, LayerMask.GetMask(_clickableLayers)))
        {
            ClickableGameButton button = hit.collider.GetComponent<ClickableGameButton>();
            if (button != null)
            {
                _pressedButtons.Add(button);
                button.OnPointerDown(null);
            }
        }
        // Checked after the press, so a press and release in the same frame still pair up.
        if (Input.GetMouseButtonUp(0)) SendUpEvents();
    }

    public void Initialize()
    {
        _pressedButtons = new List<ClickableGameButton>();
        _canTrackClick = true;
    }

    public void Dispose()
    {
        _canTrackClick = false;
        // Any button still held when tracking stops gets its release here.
        SendUpEvents();
    }

    private void SendUpEvents()
    {
        foreach (ClickableGameButton button in _pressedButtons) button.OnPointerUp(null);
        // Cleared after notifying, so the next press starts from an empty list.
        _pressedButtons.Clear();
    }
}
