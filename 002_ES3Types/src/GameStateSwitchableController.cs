/*
 * Activates or deactivates each GameStateSwitchableUiElement under this object to match
 * GameManager's game state. It applies the current state on Show and then each state reported by
 * OnGameStateChanged until Hide. Create must run before Show, because ApplyState walks the list
 * that Create builds.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStateSwitchableController : MonoBehaviour, IScreenComponent
{
    /// <summary>
    /// Not serialized, so this list is filled in Create from the elements below this object.
    /// </summary>
    private List<GameStateSwitchableUiElement> _switchableUiElements;

    public void Create()
    {
        // Passing true includes inactive children; elements hidden for one state are inactive but
        // must still be found.
        _switchableUiElements = new List<GameStateSwitchableUiElement>(GetComponentsInChildren<GameStateSwitchableUiElement>(true));
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        GameManager.Instance.OnGameStateChanged += OnGameStateChanged;
        // Applies the current state at once, because no change event comes for the state already
        // in effect.
        ApplyState(GameManager.Instance.GameState);
    }

    public void Hide()
    {
        GameManager.Instance.OnGameStateChanged -= OnGameStateChanged;
    }

    private void ApplyState(GameState newState)
    {
        foreach (var element in _switchableUiElements) element.ApplyNewState(newState);
    }

    private void OnGameStateChanged(GameState gameState)
    {
        ApplyState(gameState);
    }
}
