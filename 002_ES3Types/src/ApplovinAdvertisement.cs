using System;
using UnityEngine;



/// <summary>
/// Wraps the MAX SDK. Each show stores the game's callback, and SDK events invoke it later.
/// </summary>
public class ApplovinAdvertisement : AdvertisementImplemantationBase
{
    /// <summary>
    /// Only the latest callbacks are held, so a new show replaces the earlier one.
    /// </summary>
    private Action<bool> _rewardedVideoCallback;
    private Action<bool> _interstitialCallback;
    private Action _initializeCallback;
    private ApplovinSettings _applovinSettings;

    public override bool IsVideoReady => MaxSdk.IsRewardedAdReady(_applovinSettings.RewardedAdUnitId);
    public override bool IsInterstitialReady => MaxSdk.IsInterstitialReady(_applovinSettings.InterstitialAdUnitId);
    /// <summary>
    /// Banners are never reported ready.
    /// </summary>
    public override bool IsBannerReady => false;

    public override void Initialize(AdvertisementSettingsBase settings, Action callback)
    {

        // Throws InvalidCastException unless settings is an ApplovinSettings.
        _applovinSettings = (ApplovinSettings) settings;
        _initializeCallback = callback;

        Debug.Log("Initializing applovin SDK...");

        // Call once, since the handlers are added again on each call. They must be attached before
        // InitializeSdk so the init event is caught.
        MaxSdkCallbacks.OnSdkInitializedEvent += MaxSdkCallbacksOnOnSdkInitializedEvent;

        MaxSdkCallbacks.OnRewardedAdLoadedEvent += OnRewardedAdLoadedEvent;
        MaxSdkCallbacks.OnRewardedAdLoadFailedEvent += OnRewardedAdFailedEvent;
        MaxSdkCallbacks.OnRewardedAdFailedToDisplayEvent += OnRewardedAdFailedToDisplayEvent;
        MaxSdkCallbacks.OnRewardedAdDisplayedEvent += OnRewardedAdDisplayedEvent;
        MaxSdkCallbacks.OnRewardedAdClickedEvent += OnRewardedAdClickedEvent;
        MaxSdkCallbacks.OnRewardedAdHiddenEvent += OnRewardedAdDismissedEvent;
        MaxSdkCallbacks.OnRewardedAdReceivedRewardEvent += OnRewardedAdReceivedRewardEvent;

        MaxSdkCallbacks.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
        MaxSdkCallbacks.OnInterstitialLoadFailedEvent += OnInterstitialFailedEvent;
        MaxSdkCallbacks.OnInterstitialAdFailedToDisplayEvent += InterstitialFailedToDisplayEvent;
        MaxSdkCallbacks.OnInterstitialHiddenEvent += OnInterstitialDismissedEvent;

        MaxSdk.SetSdkKey(_applovinSettings.ApplovingSdkKey);
        MaxSdk.InitializeSdk();
    }

    /// <summary>
    /// The callback gets true from the reward event, false when the video fails to display or
    /// closes without a reward.
    /// </summary>
    public override void ShowVideo(Action<bool> callback)
    {
        _rewardedVideoCallback = callback;
        MaxSdk.ShowRewardedAd(_applovinSettings.RewardedAdUnitId);
    }
    /// <summary>
    /// The callback gets true when the ad is hidden, false when it fails to display.
    /// </summary>
    public override void ShowInterstitial(Action<bool> callback)
    {
        _interstitialCallback = callback;
        MaxSdk.ShowInterstitial(_applovinSettings.InterstitialAdUnitId);
    }
    public override void ShowBanner()
    {
        MaxSdk.ShowBanner(_applovinSettings.BannerAdUnitId);
    }
    public override void HideBanner()
    {
        MaxSdk.HideBanner(_applovinSettings.BannerAdUnitId);
    }
    public override void LoadVideo()
    {
        MaxSdk.LoadRewardedAd(_applovinSettings.RewardedAdUnitId);
    }
    public override void LoadInterstitial()
    {
        MaxSdk.LoadInterstitial(_applovinSettings.InterstitialAdUnitId);
    }
    public override void LoadBanner()
    {
        MaxSdk.CreateBanner(_applovinSettings.BannerAdUnitId, _applovinSettings.BannerPosition);
    }
    public override void OnApplicationPause(bool isPaused)
    {
    }

    // Each callback runs once: it is cleared before it runs, so a show it starts keeps its own.
    private void InvokeRewardedCallback(bool isSuccess)
    {
        Action<bool> callback = _rewardedVideoCallback;
        _rewardedVideoCallback = null;
        callback?.Invoke(isSuccess);
    }
    private void InvokeInterstitialCallback(bool isSuccess)
    {
        Action<bool> callback = _interstitialCallback;
        _interstitialCallback = null;
        callback?.Invoke(isSuccess);
    }

    #region FullScreen Events
    private void OnInterstitialLoadedEvent(string adUnitId)
    {
        // Interstitial ad is ready to be shown. MaxSdk.IsInterstitialReady(interstitialAdUnitId) will now return 'true'
    }

    private void OnInterstitialFailedEvent(string adUnitId, int errorCode)
    {
        // Interstitial ad failed to load 
    }

    private void InterstitialFailedToDisplayEvent(string adUnitId, int errorCode)
    {
        InvokeInterstitialCallback(false);
        // Interstitial ad failed to display. AppLovin recommends that you load the next ad.
        LoadInterstitial();
    }

    private void OnInterstitialDismissedEvent(string adUnitId)
    {
        InvokeInterstitialCallback(true);
        // Interstitial ad is hidden. Pre-load the next ad
        LoadInterstitial();
    }
    #endregion

    #region Video Events
    private void OnRewardedAdLoadedEvent(string adUnitId)
    {
        // Rewarded ad is ready to be shown. MaxSdk.IsRewardedAdReady(rewardedAdUnitId) will now return 'true'
    }

    private void OnRewardedAdFailedEvent(string adUnitId, int errorCode)
    {
        // Rewarded ad failed to load 
    }
    private void OnRewardedAdFailedToDisplayEvent(string adUnitId, int errorCode)
    {
        InvokeRewardedCallback(false);
        // Rewarded ad failed to display. AppLovin recommends that you load the next ad.
        LoadVideo();
    }

    private void OnRewardedAdDisplayedEvent(string adUnitId)
    {
        // Game time is frozen while the rewarded ad shows.
        Time.timeScale = 0f;
    }

    private void OnRewardedAdClickedEvent(string adUnitId)
    {
    }

    private void OnRewardedAdDismissedEvent(string adUnitId)
    {
        // Restores normal speed, not whatever scale was set before the ad.
        Time.timeScale = 1;
        // Closed without the reward event: the video was not watched to the end.
        InvokeRewardedCallback(false);
        // Rewarded ad is hidden. Pre-load the next ad
        LoadVideo();
    }

    private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward)
    {
        InvokeRewardedCallback(true);
        // The rewarded ad displayed and the user should receive the reward.
    }

    private void MaxSdkCallbacksOnOnSdkInitializedEvent(MaxSdkBase.SdkConfiguration sdkConfiguration)
    {
        // Setup banner color
        MaxSdk.SetBannerBackgroundColor(_applovinSettings.BannerAdUnitId, _applovinSettings.BannerBackgroundColor);

        // The game loads the first ads when it is told.
        _initializeCallback?.Invoke();
    }
    #endregion
}
