using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the character reference and body list for switching the ragdoll: the bodies stay
/// kinematic under the animator until the character is killed.
/// </summary>
public class RagdollControllerBase : MonoBehaviour, IFullInititable
{
    [SerializeField] private CharacterBase _character = null;
    
    private List<Rigidbody> _rigidbodies = new List<Rigidbody>();
    
    public void Initialize()
    {
        _rigidbodies = GetComponentsInChildren<Rigidbody>(true).ToList();
        ActiveRagdoll(false);
    }

    public void Dispose()
    {
    }

    public void Kill()
    {
        ActiveRagdoll(true);
    }

    private void ActiveRagdoll(bool isActive)
    {
        foreach (Rigidbody body in _rigidbodies)
        {
            body.isKinematic = !isActive;
            body.useGravity = isActive;
        }

        if (_character != null && _character.AnimatorController != null)
            _character.AnimatorController.Animator.enabled = !isActive;
    }
}
