using System;
using UnityEngine;

/// <summary>
/// Raised when an alarm goes off: special enemies are to come out of the points under Root,
/// after the character that raised it.
/// </summary>
public class SpawnEnemiesEvent
{
    public static event Action<SpawnEnemiesEvent> OnFired;

    public Transform Root { get; }

    public CharacterBase Character { get; }

    public SpawnEnemiesEvent(Transform root, CharacterBase character)
    {
        Root = root;
        Character = character;
    }

    public void FireEvent()
    {
        OnFired?.Invoke(this);
    }
}
