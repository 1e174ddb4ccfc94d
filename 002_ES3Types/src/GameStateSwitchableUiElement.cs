/*
 * Keeps its GameObject active only while the given state is in its list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStateSwitchableUiElement : MonoBehaviour
{
    [SerializeField] private List<GameState> _activeStates;

    public void ApplyNewState(GameState state)
    {
        gameObject.SetActive(_activeStates.Contains(state));
    }
}
