/*
 * Fetches a settings uri and parses the JSON as T, handing over the settings' default when the
 * text is null or empty.
 */
using System;
using UnityEngine;

public static class RemoteUtils
{
    public static void GetRemoteInfo<T>(RemoteSettingsBase<T> settings,Action<T> callback)
    {
        RemoteManager.Instance.GetRemoteInfo(settings.Uri, delegate(string json)
        {
            callback(string.IsNullOrEmpty(json) ? settings.DefaultValue : JsonUtility.FromJson<T>(json));
        });
    }
}
