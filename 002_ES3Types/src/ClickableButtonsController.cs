using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks game buttons pressed by taps or clicks so each can get a release event when its press
/// ends.
/// </summary>
public class ClickableButtonsController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
    [SerializeField]
    [Enum(typeof(ClickableLayer))]
    private string[] _clickableLayers;
    [SerializeField]
    private float _rayDistance;
    private bool _canTrackClick;
    /// <summary>
    /// Buttons currently held down; these receive release events when the press ends.
    /// </summary>
    private List<ClickableGameButton> _pressedButtons;

    private void Update()
    {
    }

    public void Initialize()
    {
    }

    public void Dispose()
    {
    }

    private void SendUpEvents()
    {
    }
}
