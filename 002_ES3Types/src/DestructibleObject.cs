using System;
using UnityEngine;

/// <summary>
/// A piece of an obstacle: held still or falling free, it breaks on hitting an object that has its
/// destruction tag.
/// </summary>
public class DestructibleObject : MonoBehaviour
{
    [SerializeField] private Rigidbody _rigidbody;

    private string _destructionTag;

    public void SetDestructionTag(string destructionTag)
    {
        _destructionTag = destructionTag;
    }

    public void StopObject()
    {
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.isKinematic = true;
    }

    public void ReleaseObject()
    {
        _rigidbody.isKinematic = false;
        _rigidbody.useGravity = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (_destructionTag != null && collision.gameObject.CompareTag(_destructionTag))
            Destroy(gameObject);
    }
}

/// <summary>
/// Which colliders a switch touches, by their object's tag.
/// </summary>
[Flags]
public enum TagMask
{
    None = 0,
    Default = 1
}

/// <summary>
/// Switches the colliders under it whose tag is in the mask (Default: untagged ones).
/// </summary>
public class ColliderParent : MonoBehaviour
{
    public void Switch(bool isOn, TagMask tagMask)
    {
        foreach (Collider collider in GetComponentsInChildren<Collider>(true))
        {
            if ((tagMask & TagMask.Default) != 0 && collider.CompareTag("Untagged"))
                collider.enabled = isOn;
        }
    }
}
