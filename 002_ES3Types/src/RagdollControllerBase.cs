using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the character reference and body list for switching the ragdoll; all entry points
/// currently do nothing.
/// </summary>
public class RagdollControllerBase : MonoBehaviour, IFullInititable
{
    [SerializeField] private CharacterBase _character = null;
    
    private List<Rigidbody> _rigidbodies = new List<Rigidbody>();
    
    public void Initialize()
    {
    }

    public void Dispose()
    {
    }

    public void Kill()
    {
    }

    private void ActiveRagdoll(bool isActive)
    {
    }
}
