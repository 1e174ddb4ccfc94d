using System;
using UnityEngine.UI;

/// <summary>
/// Binds a button to one action: the new action replaces any listener added before, so a screen
/// shown again does not stack its handlers.
/// </summary>
public static class EventManager
{
    public static void Add(Button button, Action action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => action());
    }
}
