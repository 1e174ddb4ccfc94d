using System.Collections.Generic;
using UnityEngine;

public class GameStateSwitchableController : MonoBehaviour, IScreenComponent
{
    /// <summary>
    /// Not serialized, so this list is not filled from the inspector.
    /// </summary>
    private List<GameStateSwitchableUiElement> _switchableUiElements;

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

    private void ApplyState(GameState newState)
    {
    }

    private void OnGameStateChanged(GameState gameState)
    {
    }
}
