/*
 * Routes ad requests to a platform-chosen implementation, gating rewarded videos and interstitials
 * behind a lock timer, internet reachability and the player's ads-disabled flag, and reports each
 * attempt to analytics. Initialize picks the implementation from platformSettings and initializes
 * it; once that callback fires it requests banner, interstitial and video loads and raises
 * OnInitialized. Initialize also starts a start-up lock and two load timers. Banner visibility is
 * decided by BannerController, whose OnBannerActivityChanged event Start forwards to the
 * implementation. Setting IsAdsDisabled persists the flag, toggles the banner and notifies
 * listeners.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CustomUpdate;
using Action = System.Action;

public class AdvertisementManager : SingletonMonoBehaviour<AdvertisementManager>
{
    /// <summary>
    /// Raised only when IsAdsDisabled really changes, carrying the new value (true means ads are
    /// now disabled).
    /// </summary>
    public event Action<bool> OnAdsDisablingChanged;
    /// <summary>
    /// Raised from the implementation's initialize callback, after the banner, interstitial and
    /// video loads were requested.
    /// </summary>
    public event Action OnInitialized;

    [SerializeField] private MultiPlatformInfo<AdvertisementSettingsBase> platformSettings;
    [SerializeField] private float timeBetweenAds;
    /// <summary>
    /// Interstitials need CompletedLevelsCount to reach this value; with 3, no interstitial shows
    /// until three levels are completed.
    /// </summary>
    [SerializeField] private int levelsCountToShowInters;
    /// <summary>
    /// Length of the first lock; until the locker ends, neither rewarded videos nor interstitials
    /// are shown.
    /// </summary>
    [SerializeField] private float startAdLockDuration;
    AdvertisementImplemantationBase currentAdvertisement;
    /// <summary>
    /// AddAdLocker replaces this timer instead of resetting it, so every lock is a new timer that
    /// must then be started.
    /// </summary>
    UnscaledTimer adLockerTimer;
    UnscaledTimer interstitialLoadTimer;
    UnscaledTimer rewardedVideoLoadTimer;
    float prevTimeScaleValue;

    public AdvertisementImplemantationBase CurrentAdvertisement
    {
        get { return currentAdvertisement; }
    }

    public bool IsAdsDisabled
    {
        get { return PlayerData.Data.IsAdsDisabled; }
        set
        {
            // Returning early keeps a repeated assignment from toggling the banner again or
            // raising the event.
            if (PlayerData.Data.IsAdsDisabled == value) return;

            PlayerData.Data.IsAdsDisabled = value;
            // Re-enabling ads asks for the banner; disabling ads hides it.
            SwitchGameAvailability(!value);
            if (OnAdsDisablingChanged != null)
                OnAdsDisablingChanged(value);
        }
    }

    protected virtual int CompletedLevelsCount { get { return StatisticsManager.Instance.CompletedLevelsCount; } }
    bool HasInternet
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    /// <summary>
    /// Shared by the rewarded and interstitial paths, so the ads-disabled flag blocks rewarded
    /// videos as well.
    /// </summary>
    bool CanShowAd
    {
        get { return HasInternet && !IsAdsDisabled; }
    }

    public override void Initialize()
    {
        // The settings asset caches its implementation, so a second Initialize reuses the same
        // instance.
        currentAdvertisement = platformSettings.Value.Implementation;
        currentAdvertisement.Initialize(platformSettings.Value, () =>
        {
            TryLoadBanner();
            TryLoadInterstitial();
            TryLoadVideo();
            if (OnInitialized != null)
                OnInitialized();
        });

        // Must run before adLockerTimer.Start below, because the field stays null until
        // AddAdLocker creates the timer.
        AddAdLocker();

        // With timeBetweenAds 60 and startAdLockDuration 20, both load timers are created with 40.
        interstitialLoadTimer = new UnscaledTimer(timeBetweenAds - startAdLockDuration, TryLoadInterstitial);
        rewardedVideoLoadTimer = new UnscaledTimer(timeBetweenAds - startAdLockDuration, TryLoadVideo);

        adLockerTimer.Start();
        interstitialLoadTimer.Start();
        rewardedVideoLoadTimer.Start();
    }

    protected override void Start()
    {
        // This handler only forwards BannerController's true/false to the implementation's show or
        // hide.
        BannerController.Instance.OnBannerActivityChanged += isActive =>
        {
            if (isActive)
                CurrentAdvertisement.ShowBanner();
            else
                CurrentAdvertisement.HideBanner();
        };
    }

    public virtual void ShowVideo(Action<bool> showCallback = null,
        string placement = "default")
    {
        // If either check fails, the caller gets false at once and an AdShow failure is sent with
        // no AdStarted before it.
        if (adLockerTimer.IsEnded && CanShowAd)
        {
            CurrentAdvertisement.ShowVideo(isSuccess =>
            {
                // The caller hears the outcome first; only a successful show then requests the
                // next video.
                showCallback.CheckAndRun(isSuccess);
                if (isSuccess)
                {
                    TryLoadVideo();
                }
                AdShowed(AdType.Rewarded, placement, isSuccess);
            });
            // Sent after the show call returns, so an implementation that calls back at once logs
            // AdShow before AdStarted.
            AdShowStarted(AdType.Rewarded, placement);
            return;
        }

        showCallback.CheckAndRun(false);
        AdShowed(AdType.Rewarded, placement, false);

        // CanShowAd also fails when ads are disabled, so ShowNoInternet covers that case too;
        // otherwise the lock was still running.
        if (!CanShowAd)
        {
            ShowNoInternet();
        }
        else
        {
            ShowNoVideo();
        }
    }

    public virtual void ShowInterstitial(string placement = "default")
    {
        // Unlike ShowVideo, a blocked interstitial does nothing: no analytics event and no UI
        // hook.
        if (adLockerTimer.IsEnded && CanShowAd && CompletedLevelsCount >= levelsCountToShowInters)
        {
            System.Action<bool> showCallback = isSuccess =>
            {
                if (isSuccess)
                {
                    TryLoadInterstitial();
                    // A successful interstitial locks all rewarded and interstitial shows for
                    // timeBetweenAds again; a failure leaves the current lock as it was.
                    AddAdLocker(timeBetweenAds);
                    adLockerTimer.Start();
                }
                AdShowed(AdType.Interstitial, placement, isSuccess);
            };
            CurrentAdvertisement.ShowInterstitial(showCallback);
            AdShowStarted(AdType.Interstitial, placement);
        }
    }

    public virtual bool ShowBanner(string placement = "default")
    {
        // BannerController keeps the banner hidden while ads are disabled, yet this still returns
        // true.
        BannerController.Instance.ShowBanner();
        return true;
    }

    public virtual void HideBanner()
    {
        BannerController.Instance.HideBanner();
    }

    /// <summary>
    /// Empty hook for subclasses, run when a video was refused while ads are allowed and the
    /// network is reachable.
    /// </summary>
    protected virtual void ShowNoVideo()
    {
    }

    /// <summary>
    /// Empty hook for subclasses, run when a video was refused because there is no connection or
    /// ads are disabled.
    /// </summary>
    protected virtual void ShowNoInternet()
    {
    }

    protected virtual void AdShowStarted(AdType adType, string placement)
    {
        // The ad type is sent as its lowercased enum name, e.g. "rewarded", along with the current
        // location level index.
        Dictionary<string, object> analyticsParameters = new Dictionary<string, object>()
        {
            {"AdType", adType.ToString().ToLower()},
            {"AdPlace", placement},
            {"Level", StatisticsManager.Instance.CurrentLocationLevelIndex},
        };
        AnalyticsManager.Instance.SendEvent("AdStarted", analyticsParameters);
    }

    protected virtual void AdShowed(AdType adType, string placement, bool isSuccess)
    {
        Dictionary<string, object> analyticsParameters = new Dictionary<string, object>()
        {
            {"AdType", adType.ToString().ToLower()},
            {"Result", isSuccess ? "success" : "fail"},
            {"AdPlace", placement},
            {"Level", StatisticsManager.Instance.CurrentLocationLevelIndex},
        };
        AnalyticsManager.Instance.SendEvent("AdShow", analyticsParameters);
    }

    protected void OnApplicationPause(bool isPaused)
    {
        // Pause can arrive before Initialize has set the implementation.
        if (currentAdvertisement != null)
            currentAdvertisement.OnApplicationPause(isPaused);
    }

    void TryLoadInterstitial()
    {
        // Only interstitial loading checks the ads-disabled flag; video and banner loads are
        // requested regardless.
        if (IsAdsDisabled)
            return;

        CurrentAdvertisement.LoadInterstitial();
    }

    void TryLoadVideo()
    {
        CurrentAdvertisement.LoadVideo();
    }

    void TryLoadBanner()
    {
        CurrentAdvertisement.LoadBanner();
    }

    void AddAdLocker()
    {
        AddAdLocker(startAdLockDuration);
    }

    void AddAdLocker(float time)
    {
        adLockerTimer = new UnscaledTimer(time, null);
    }

    void SwitchGameAvailability(bool isAvailable)
    {
        // Called from the IsAdsDisabled setter with the negated flag.
        if (isAvailable)
            ShowBanner("OnDisabledAdsTrue");
        else
            HideBanner();
    }
}
