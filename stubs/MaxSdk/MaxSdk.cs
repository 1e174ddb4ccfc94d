// Stand-in for AppLovin MAX (MaxSdk, MaxSdkBase, MaxSdkCallbacks; the old callback signatures the game
// uses). No ad is fetched or shown: every request is recorded in MaxSdk.Calls and answered with the
// events the SDK would raise, on a later frame (EngineLoop.FrameHook) as the SDK answers asynchronously:
// initialize -> initialized; load -> loaded (load failed before initialization or with no network); show of
// a loaded ad -> (rewarded) displayed, then on the next frame (rewarded) received-reward, and hidden; show
// of an ad that is not loaded -> failed to display. Readiness queries are answered but not recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
    public enum BannerPosition { TopLeft, TopCenter, TopRight, Centered, CenterLeft, CenterRight, BottomLeft, BottomCenter, BottomRight }

    public class SdkConfiguration { }

    public struct Reward { }
}

public class MaxSdk : MaxSdkBase
{
    public sealed record Call(string Method, string AdUnitId, object Argument = null);

    // Error codes passed with the failure events.
    private const int ErrorUnspecified = -1, ErrorNoNetwork = -1009, ErrorAdNotReady = -24;

    /// <summary>Everything the game asked of the SDK, in order.</summary>
    public static readonly List<Call> Calls = new List<Call>();
    /// <summary>Banners created, and whether each is shown now.</summary>
    public static readonly Dictionary<string, bool> Banners = new Dictionary<string, bool>();

    private static readonly HashSet<(bool rewarded, string id)> readyAds = new HashSet<(bool, string)>();
    private static readonly List<(int frame, Action action)> pending = new List<(int, Action)>();
    private static bool initialized, hooked;

    static MaxSdk()
    {
        EngineLoop.ResetHook += () =>
        {
            Calls.Clear();
            Banners.Clear();
            readyAds.Clear();
            pending.Clear();
            initialized = hooked = false;
            MaxSdkCallbacks.Clear();
        };
    }

    public static void SetSdkKey(string sdkKey) => Calls.Add(new Call(nameof(SetSdkKey), null, sdkKey));

    public static void InitializeSdk()
    {
        Calls.Add(new Call(nameof(InitializeSdk), null));
        Later(() =>
        {
            initialized = true;
            MaxSdkCallbacks.Initialized(new SdkConfiguration());
        });
    }

    public static bool IsRewardedAdReady(string adUnitId) => readyAds.Contains((true, adUnitId));
    public static bool IsInterstitialReady(string adUnitId) => readyAds.Contains((false, adUnitId));

    public static void LoadRewardedAd(string adUnitId) => Load(nameof(LoadRewardedAd), true, adUnitId);
    public static void LoadInterstitial(string adUnitId) => Load(nameof(LoadInterstitial), false, adUnitId);

    public static void ShowRewardedAd(string adUnitId)
    {
        if (!Show(nameof(ShowRewardedAd), true, adUnitId)) return;
        Later(() =>
        {
            MaxSdkCallbacks.RewardedDisplayed(adUnitId);
            Later(() => MaxSdkCallbacks.RewardedFinished(adUnitId, new Reward()));
        });
    }

    public static void ShowInterstitial(string adUnitId)
    {
        if (!Show(nameof(ShowInterstitial), false, adUnitId)) return;
        // On screen from the next frame, closed on the one after.
        Later(() => Later(() => MaxSdkCallbacks.InterstitialHidden(adUnitId)));
    }

    public static void CreateBanner(string adUnitId, BannerPosition position)
    {
        Calls.Add(new Call(nameof(CreateBanner), adUnitId, position));
        if (!Banners.ContainsKey(adUnitId)) Banners[adUnitId] = false;
    }

    public static void ShowBanner(string adUnitId) => SetBanner(nameof(ShowBanner), adUnitId, true);
    public static void HideBanner(string adUnitId) => SetBanner(nameof(HideBanner), adUnitId, false);

    public static void SetBannerBackgroundColor(string adUnitId, Color color) =>
        Calls.Add(new Call(nameof(SetBannerBackgroundColor), adUnitId, color));

    private static void SetBanner(string method, string adUnitId, bool shown)
    {
        Calls.Add(new Call(method, adUnitId));
        if (Banners.ContainsKey(adUnitId)) Banners[adUnitId] = shown;
        else Debug.LogWarning($"MAX: banner '{adUnitId}' was not created");
    }

    private static void Load(string method, bool rewarded, string adUnitId)
    {
        Calls.Add(new Call(method, adUnitId));
        Later(() =>
        {
            int error = !initialized ? ErrorUnspecified
                : Application.internetReachability == NetworkReachability.NotReachable ? ErrorNoNetwork : 0;
            if (error != 0)
            {
                MaxSdkCallbacks.LoadFailed(rewarded, adUnitId, error);
                return;
            }
            readyAds.Add((rewarded, adUnitId));
            MaxSdkCallbacks.Loaded(rewarded, adUnitId);
        });
    }

    // A loaded ad is used up by its show; showing one that is not loaded fails to display.
    private static bool Show(string method, bool rewarded, string adUnitId)
    {
        Calls.Add(new Call(method, adUnitId));
        if (readyAds.Remove((rewarded, adUnitId))) return true;
        Later(() => MaxSdkCallbacks.FailedToDisplay(rewarded, adUnitId, ErrorAdNotReady));
        return false;
    }

    private static void Later(Action action)
    {
        if (!hooked)
        {
            EngineLoop.FrameHook += (scaled, unscaled) => Tick();
            hooked = true;
        }
        pending.Add((Time.frameCount + 1, action));
    }

    private static void Tick()
    {
        foreach (var p in pending.ToArray())
        {
            if (p.frame > Time.frameCount) continue;
            pending.Remove(p);
            p.action();
        }
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    public static event Action<string> OnRewardedAdLoadedEvent;
    public static event Action<string, int> OnRewardedAdLoadFailedEvent;
    public static event Action<string, int> OnRewardedAdFailedToDisplayEvent;
    public static event Action<string> OnRewardedAdDisplayedEvent;
    public static event Action<string> OnRewardedAdClickedEvent;
    public static event Action<string> OnRewardedAdHiddenEvent;
    public static event Action<string, MaxSdkBase.Reward> OnRewardedAdReceivedRewardEvent;

    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string, int> OnInterstitialLoadFailedEvent;
    public static event Action<string, int> OnInterstitialAdFailedToDisplayEvent;
    public static event Action<string> OnInterstitialHiddenEvent;

    internal static void Initialized(MaxSdkBase.SdkConfiguration configuration) => Raise(OnSdkInitializedEvent, configuration);
    internal static void Loaded(bool rewarded, string adUnitId) =>
        Raise(rewarded ? OnRewardedAdLoadedEvent : OnInterstitialLoadedEvent, adUnitId);
    internal static void LoadFailed(bool rewarded, string adUnitId, int error) =>
        Raise(rewarded ? OnRewardedAdLoadFailedEvent : OnInterstitialLoadFailedEvent, adUnitId, error);
    internal static void FailedToDisplay(bool rewarded, string adUnitId, int error) =>
        Raise(rewarded ? OnRewardedAdFailedToDisplayEvent : OnInterstitialAdFailedToDisplayEvent, adUnitId, error);
    internal static void RewardedDisplayed(string adUnitId) => Raise(OnRewardedAdDisplayedEvent, adUnitId);
    // The reward comes before the ad closes.
    internal static void RewardedFinished(string adUnitId, MaxSdkBase.Reward reward)
    {
        Raise(OnRewardedAdReceivedRewardEvent, adUnitId, reward);
        Raise(OnRewardedAdHiddenEvent, adUnitId);
    }
    internal static void InterstitialHidden(string adUnitId) => Raise(OnInterstitialHiddenEvent, adUnitId);

    internal static void Clear()
    {
        OnSdkInitializedEvent = null;
        OnRewardedAdLoadedEvent = OnRewardedAdDisplayedEvent = OnRewardedAdClickedEvent = OnRewardedAdHiddenEvent = null;
        OnRewardedAdLoadFailedEvent = OnRewardedAdFailedToDisplayEvent = null;
        OnRewardedAdReceivedRewardEvent = null;
        OnInterstitialLoadedEvent = OnInterstitialHiddenEvent = null;
        OnInterstitialLoadFailedEvent = OnInterstitialAdFailedToDisplayEvent = null;
    }

    // The SDK hands its events to the game through engine messages, so a handler's exception is logged.
    private static void Raise(Delegate handler, params object[] args)
    {
        if (handler == null) return;
        try
        {
            handler.DynamicInvoke(args);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            if (EngineLoop.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
}
