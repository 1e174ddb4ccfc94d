/*
 * Asset holding the AppLovin key, ad unit ids and banner position. Its factory returns a new
 * ApplovinAdvertisement that reads these fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Applovin Settings", menuName = "Settings/Applovin", order = 56)]
public class ApplovinSettings : AdvertisementSettingsBase
{
    public string ApplovingSdkKey;
    public string InterstitialAdUnitId;
    public string RewardedAdUnitId;
    public string BannerAdUnitId;
    public MaxSdkBase.BannerPosition BannerPosition;
    protected override AdvertisementImplemantationBase NewImplementation => new ApplovinAdvertisement();
}
