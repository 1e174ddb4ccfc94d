using UnityEngine;

/// <summary>
/// The player's saved flags, kept in PlayerPrefs.
/// </summary>
public class PlayerData
{
    public static readonly PlayerData Data = new PlayerData();

    public bool IsAdsDisabled
    {
        get { return PlayerPrefs.GetInt("IsAdsDisabled") == 1; }
        set { PlayerPrefs.SetInt("IsAdsDisabled", value ? 1 : 0); }
    }
}
