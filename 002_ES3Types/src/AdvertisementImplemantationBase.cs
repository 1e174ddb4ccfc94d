/*
 * Sets the contract that each ad provider backend fills in: readiness checks, loading, showing and
 * hiding for rewarded video, interstitial and banner ads, plus a pause hook. Callers can check an
 * Is*Ready property before calling the matching Show method, but nothing here makes them do it.
 */
using System;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000039")]
public abstract class AdvertisementImplemantationBase
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x17000035")]
    public abstract bool IsVideoReady
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x60001CB")]
        get;
    }

    [Il2CppDummyDll.TokenAttribute(Token = "0x17000036")]
    public abstract bool IsInterstitialReady
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x60001CC")]
        get;
    }

    [Il2CppDummyDll.TokenAttribute(Token = "0x17000037")]
    public abstract bool IsBannerReady
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x60001CD")]
        get;
    }

    /// <summary>
    /// The callback parameter defaults to null, so an implementation has to cope with callers that
    /// pass no completion action.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x60001CE")]
    public abstract void Initialize(AdvertisementSettingsBase settings, System.Action callback = null);

    /// <summary>
    /// The bool handed to the callback carries the outcome of the show attempt. Only the
    /// implementation decides what true and false mean.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x60001CF")]
    public abstract void ShowVideo(Action<bool> callback);

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D0")]
    public abstract void ShowInterstitial(Action<bool> callback);

    /// <summary>
    /// Banners have no result callback. They are turned on and off with the paired ShowBanner and
    /// HideBanner calls instead.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D1")]
    public abstract void ShowBanner();

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D2")]
    public abstract void HideBanner();

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D3")]
    public abstract void LoadVideo();

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D4")]
    public abstract void LoadInterstitial();

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D5")]
    public abstract void LoadBanner();

    [Il2CppDummyDll.TokenAttribute(Token = "0x60001D6")]
    public abstract void OnApplicationPause(bool isPaused);
}
