using System;
using UnityEngine;

/// <summary>
/// Asks for enemies: those under Root (a lock door's), or the alarm's own when Root is null, sent
/// after Target.
/// </summary>
public class SpawnEnemiesEvent
{
    public static event Action<SpawnEnemiesEvent> OnFired;

    public Transform Root { get; }

    public CharacterBase Target { get; }

    public SpawnEnemiesEvent()
    {
    }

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
