/*
 * Keeps the game's banner request and raises OnBannerActivityChanged, which AdvertisementManager
 * turns into implementation show or hide calls. bannerEnabled records the request even while ads
 * are disabled, in which case ShowBanner raises nothing. Disabling ads hides an enabled banner
 * through the subscription made in OnEnable.
 */
using System;
using UnityEngine.UI;
using Action = System.Action;

public class BannerController : SingletonMonoBehaviour<BannerController>
{
    public event Action<bool> OnBannerActivityChanged;

    /// <summary>
    /// The requested state; a Show or Hide that matches it returns early and raises no event.
    /// </summary>
    bool bannerEnabled;

    void OnEnable()
    {
        AdvertisementManager.Instance.OnAdsDisablingChanged += InstanceOnOnAdsDisablingChanged;
    }

    void OnDisable()
    {
        if (AdvertisementManager.IsInitialized)
            AdvertisementManager.Instance.OnAdsDisablingChanged -= InstanceOnOnAdsDisablingChanged;
    }

    public void ShowBanner()
    {
        if (bannerEnabled)
            return;

        bannerEnabled = true;
        // The request is remembered but not shown while ads are disabled.
        if (!AdvertisementManager.Instance.IsAdsDisabled)
            ChangeBannerActivity(true);
    }

    public void HideBanner()
    {
        if (!bannerEnabled)
            return;

        bannerEnabled = false;
        ChangeBannerActivity(false);
    }

    void ChangeBannerActivity(bool isActive)
    {
        if (OnBannerActivityChanged != null)
            OnBannerActivityChanged(isActive);
    }

    /// <summary>
    /// Turning ads off hides an enabled banner.
    /// </summary>
    void InstanceOnOnAdsDisablingChanged(bool isAdsDisabled)
    {
        if (!bannerEnabled || !isAdsDisabled)
            return;

        HideBanner();
    }
}
