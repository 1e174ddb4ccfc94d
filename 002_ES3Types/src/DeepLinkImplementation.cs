/*
 * A base asset pairing a deep-link key with the action Apply performs.
 */
using UnityEngine;
public abstract class DeepLinkImplementation : ScriptableObject
{
    [SerializeField] private string _key;
    public string Key => _key;
    public abstract void Apply();
}
