/*
 * Fetches geolocation data with a coroutine-driven GET to the settings' Uri and reports it once
 * through the callback. The result is parsed from the response JSON or, when the request fails,
 * taken from the settings' default value.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class LocationManager : SingletonMonoBehaviour<LocationManager>
{
    [SerializeField]
    private LocationRemoteSettings locationRemoteSettings;


    public void GetGeographicalCoordinates(Action<GeoDataInfo> callback)
    {
        base.StartCoroutine(this.GetGeographicalCoordinatesEnumerator(callback));
    }

    /// <summary>
    /// Stopping this object's coroutines, for example by deactivating it, ends the wait and the
    /// callback is never called.
    /// </summary>
    private IEnumerator GetGeographicalCoordinatesEnumerator(Action<GeoDataInfo> callback)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(this.locationRemoteSettings.Uri))
        {
            yield return request.SendWebRequest();
            // Without an answer the settings' default stands in.
            callback?.Invoke(request.result == UnityWebRequest.Result.Success ? JsonUtility.FromJson<GeoDataInfo>(request.downloadHandler.text) : this.locationRemoteSettings.DefaultValue);
        }
    }
}
