/*
 * Serialized pair of per-platform values, one for Android and one for iOS, set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiPlatformInfo<T>
{
    [SerializeField]
    private T _android;

    [SerializeField]
    private T _ios;

    public T Value
    {
        get
        {
            return _android;
        }
    }
}
