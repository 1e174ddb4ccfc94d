/*
 * Asset holding a uri to fetch and the value to use when fetching fails.
 */
using UnityEngine;

public class RemoteSettingsBase<T> : ScriptableObject
{
    [SerializeField]
    private string uri;
    [SerializeField]
    private T defaultValue;

    public string Uri => uri;

    public T DefaultValue => defaultValue;
}
