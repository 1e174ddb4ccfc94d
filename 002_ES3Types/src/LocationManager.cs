using System;
using UnityEngine;
using UnityEngine.Networking;

public partial class LocationManager : SingletonMonoBehaviour<LocationManager>
{
    [SerializeField]
    private LocationRemoteSettings locationRemoteSettings;


    public void GetGeographicalCoordinates(Action<GeoDataInfo> callback)
    {
        // Runs as a coroutine on this object, so the callback comes later, and it does not run if
        // the object is disabled or destroyed first.
        base.StartCoroutine(this.GetGeographicalCoordinatesEnumerator(callback));
    }
}
