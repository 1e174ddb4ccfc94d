using System;
using UnityEngine;

/// <summary>
/// Sounds the alarm and asks for enemies out of the points under Root (an alarm ray's or a lock
/// door's), sent after Target; with no Root only the alarms sound.
/// </summary>
public class SpawnEnemiesEvent
{
    public static event Action<SpawnEnemiesEvent> OnFired;

    public Transform Root { get; }

    public CharacterBase Target { get; }

    public SpawnEnemiesEvent(Transform root, CharacterBase target)
    {
        Root = root;
        Target = target;
    }

    public void FireEvent()
    {
        OnFired?.Invoke(this);
    }
}
