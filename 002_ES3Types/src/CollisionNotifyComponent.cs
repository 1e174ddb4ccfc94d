using System;
using UnityEngine;

/// <summary>
/// Marks a collider that belongs to a character.
/// </summary>
public interface ICharactersCollider
{
}

public class CharactersCollider : MonoBehaviour, ICharactersCollider
{
}

/// <summary>
/// Passes the engine's contact and trigger messages of its object on as events.
/// </summary>
public class CollisionNotifyComponent : MonoBehaviour
{
    public event Action<Collision> OnCollide;
    public event Action<Collider> OnTriggerCollide;
    public event Action<Collider> OnTriggerExitEvent;
    public event Action<Collision> OnCollideExitEvent;

    public CollisionEntity CollisionEntity { get; set; }

    private void OnCollisionEnter(Collision collision) => OnCollide?.Invoke(collision);

    private void OnCollisionExit(Collision collision) => OnCollideExitEvent?.Invoke(collision);

    private void OnTriggerEnter(Collider other) => OnTriggerCollide?.Invoke(other);

    private void OnTriggerExit(Collider other) => OnTriggerExitEvent?.Invoke(other);
}
