using System;
using Action = System.Action;

public class DummyAdvertisement : AdvertisementImplemantationBase
{
    public override bool IsVideoReady { get { return false; } }
    public override bool IsInterstitialReady { get { return false; } }
    public override bool IsBannerReady { get { return false; } }

    public override void Initialize(AdvertisementSettingsBase settings, Action callback = null)
    {
        // Calling back immediately lets AdvertisementManager request loads and raise OnInitialized
        // right away.
        callback?.Invoke();
    }

    public override void ShowVideo(Action<bool> callback)
    {
        callback.CheckAndRun(false);
    }

    public override void ShowInterstitial(Action<bool> callback)
    {
        callback.CheckAndRun(false);
    }

    public override void ShowBanner()
    {
    }

    public override void HideBanner()
    {

    }

    public override void LoadVideo()
    {
    }

    public override void LoadInterstitial()
    {

    }

    public override void LoadBanner()
    {
    }

    public override void OnApplicationPause(bool isPaused)
    {
    }
}
