using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
    /// <summary>
    /// Set only by the OnInitialized handler that StartAds adds; xUnit makes a new instance for
    /// each test, so it starts false every time.
    /// </summary>
    private bool initialized;

    // The manager outlives the tests, the SDK stand-in does not: start it again for this test.
    private AdvertisementManager StartAds()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        AdvertisementManager ads = AdvertisementManager.Instance;
        // InitializeSdk is called only when the SDK log does not hold that call yet, so every test
        // sees exactly one, as the first test asserts.
        if (!MaxSdk.Calls.Any(c => c.Method == "InitializeSdk"))
            ads.Initialize();
        // The handler is added after Initialize, yet the first test finds the flag set after three
        // frames, so the event comes during the frames that follow.
        ads.OnInitialized += () => initialized = true;
        return ads;
    }

    /// <summary>
    /// Counts the recorded SDK calls with the given method name.
    /// </summary>
    private int CallsOf(string method) => MaxSdk.Calls.Count(c => c.Method == method);

    [Fact]
    public void StartUpInitializesTheSdkLoadsEachAdOnceAndLocksAdsForAWhile()
    {
        AdvertisementManager ads = StartAds();
        bool? early = null;
        // Asked for straight after start-up, inside the lock: the callback gets false and
        // ShowRewardedAd is never called.
        ads.ShowVideo(ok => early = ok);
        EngineLoop.RunFrames(3);

        Assert.True(initialized);
        Assert.Equal(1, CallsOf("InitializeSdk"));
        Assert.Equal(1, CallsOf("CreateBanner"));
        Assert.Equal(1, CallsOf("LoadInterstitial"));
        Assert.Equal(1, CallsOf("LoadRewardedAd"));
        Assert.False(early);
        Assert.Equal(0, CallsOf("ShowRewardedAd"));
    }

    [Fact]
    public void RewardedVideoGrantsAfterTheAdFreezingTimeMeanwhileAndReportsIt()
    {
        AdvertisementManager ads = StartAds();
        // 11 seconds is past the start-up lock, so the ad loaded by now can be shown.
        EngineLoop.RunSeconds(11);
        bool? rewarded = null;
        float frozen = -1;
        // The callback reads Time.timeScale at the moment of the reward: 0 shows the game is
        // frozen during the ad, and the later assert shows it is back to 1. "shop" is the place
        // that appears as AdPlace in both analytics lines.
        ads.ShowVideo(ok => { rewarded = ok; frozen = Time.timeScale; }, "shop");
        EngineLoop.RunFrames(3);

        Assert.True(rewarded);
        Assert.Equal(0f, frozen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, CallsOf("ShowRewardedAd"));
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: AdStarted (AdType: rewarded; AdPlace: shop;"));
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: AdShow (AdType: rewarded; Result: success; AdPlace: shop;"));
    }

    [Fact]
    public void RewardedVideoFailsOfflineWithAdsOffOrWhenNoneIsLoaded()
    {
        AdvertisementManager ads = StartAds();
        var results = new System.Collections.Generic.List<bool>();
        // Offline for the whole wait, so no rewarded ad loads.
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineLoop.RunSeconds(11);

        // Three requests: the first is refused while offline, the second while ads are off, and
        // the third gets as far as ShowRewardedAd, the only such call, but has nothing to show.
        // Each one logs a failed AdShow.
        ads.ShowVideo(results.Add);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ads.IsAdsDisabled = true;
        ads.ShowVideo(results.Add);
        ads.IsAdsDisabled = false;
        ads.ShowVideo(results.Add);
        EngineLoop.RunFrames(3);

        // Nothing loaded while offline, so the last one fails to display.
        Assert.Equal(new[] { false, false, false }, results);
        Assert.Equal(1, CallsOf("ShowRewardedAd"));
        Assert.Equal(3, Logs.Count(l => l.StartsWith("Log: Analytics event: AdShow (AdType: rewarded; Result: fail;")));
    }

    [Fact]
    public void InterstitialShowsPastTheLockThenLocksAgain()
    {
        AdvertisementManager ads = StartAds();
        // Inside the lock, so it does not reach the SDK; only the second request below does.
        ads.ShowInterstitial("menu");
        EngineLoop.RunSeconds(11);
        ads.ShowInterstitial("menu");
        EngineLoop.RunFrames(3);
        // Right after a shown interstitial the lock holds again, so the count of ShowInterstitial
        // calls stays at 1.
        ads.ShowInterstitial("menu");
        EngineLoop.RunFrames(3);

        Assert.Equal(1, CallsOf("ShowInterstitial"));
        // A new LoadInterstitial is made after the show.
        Assert.Contains(MaxSdk.Calls.SkipWhile(c => c.Method != "ShowInterstitial"), c => c.Method == "LoadInterstitial");
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: AdShow (AdType: interstitial; Result: success; AdPlace: menu;"));
    }

    [Fact]
    public void InterstitialThatFailsToDisplayIsReportedAsFailed()
    {
        AdvertisementManager ads = StartAds();
        // Offline during the wait so nothing loads; back online, the request reaches the SDK,
        // fails to display and is logged as a fail.
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineLoop.RunSeconds(11);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ads.ShowInterstitial("menu");
        EngineLoop.RunFrames(3);

        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: AdShow (AdType: interstitial; Result: fail; AdPlace: menu;"));
    }

    [Fact]
    public void BannerFollowsShowHideAndTheSavedAdsOffFlag()
    {
        AdvertisementManager ads = StartAds();
        EngineLoop.RunFrames(3);
        ads.HideBanner();
        ads.ShowBanner();
        // MaxSdk.Banners maps the banner id to whether it is shown.
        Assert.True(MaxSdk.Banners["banner"]);

        // Turning ads off hides the banner at once and saves 1 under "IsAdsDisabled" in
        // PlayerPrefs.
        ads.IsAdsDisabled = true;
        Assert.False(MaxSdk.Banners["banner"]);
        Assert.Equal(1, PlayerPrefs.GetInt("IsAdsDisabled"));

        // Turning ads back on shows the banner again; HideBanner still hides it afterwards.
        ads.IsAdsDisabled = false;
        Assert.True(MaxSdk.Banners["banner"]);
        ads.HideBanner();
        Assert.False(MaxSdk.Banners["banner"]);
    }
}

public class AnalyticsTests : EngineTest
{
    [Fact]
    public void EventReachesTheEditorLoggerWhateverTheRequestedTypes()
    {
        // Whatever AnalyticsType is asked for, the event is logged. Null parameters give just the
        // name, and a dictionary adds "(Key: value; )" as the expected lines show.
        AnalyticsManager.Instance.SendEvent("LevelStart", null, AnalyticsType.Editor);
        AnalyticsManager.Instance.SendEvent("MetricaOnly", null, AnalyticsType.Appmetrica);
        AnalyticsManager.Instance.SendEvent("Any", new System.Collections.Generic.Dictionary<string, object> { { "Level", 3 } });

        Assert.Equal(new[] { "Log: Analytics event: LevelStart", "Log: Analytics event: MetricaOnly", "Log: Analytics event: Any (Level: 3; )" }, Logs.ToArray());
    }
}

public class NotificationTests : EngineTest
{
    [Fact]
    public void NotificationIsRegisteredFromItsCategoryAsset()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        // The title comes from the "come_back" category, and the time is logged in the form of the
        // expected line, with a Z suffix.
        NotificationManager.I.RegisterNotification("come_back", new NotificationTimeInfo(new System.DateTime(2030, 1, 2, 3, 4, 5)));
        NotificationManager.I.ClearPushCategoryData("come_back");

        Assert.Contains("Log: Notification come_back \"Come back!\" at 2030-01-02 03:04:05Z", Logs);
    }
}
