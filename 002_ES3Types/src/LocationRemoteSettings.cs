using UnityEngine;

/// <summary>
/// Where the player's country is asked, and the answer used when it cannot be.
/// </summary>
[CreateAssetMenu]
public class LocationRemoteSettings : RemoteSettingsBase<GeoDataInfo>
{
}
