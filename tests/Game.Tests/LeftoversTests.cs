using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RateTests : EngineTest
{
    /// <summary>
    /// Reads a private instance field through reflection. A missing name gives a null FieldInfo and
    /// throws, and a field of another type fails the cast to T.
    /// </summary>
    private static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

    [Fact]
    public void RateButtonOpensThePopupAndThirdStarThenRateStoresTheMarkAndOpensTheStore()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        // One second of frames runs after the manager starts and before the hub is tapped.
        EngineLoop.RunSeconds(1f);
        Assert.True(ScreensPopupsTests.Tap(ScreensPopupsTests.Hub(), "rateButton"));
        RatePopup popup = ScreensManager.Instance.GetScreen<RatePopup>();
        Assert.True(popup.IsActive);
        // The rate button stays disabled until a star is picked.
        Assert.False(Field<Button>(popup, "_rateButton").interactable);

        var stars = Field<System.Collections.Generic.List<RateStarUiElement>>(popup, "_starUiElements");
        Assert.Equal(5, stars.Count);
        // stars[2] is the third of five, so the mark stored and reported afterwards is 3.
        Assert.True(EventSystem.Click(Field<Button>(stars[2], "_startButton").gameObject));
        Assert.True(Field<Button>(popup, "_rateButton").interactable);
        Assert.True(EventSystem.Click(Field<Button>(popup, "_rateButton").gameObject));

        Assert.Equal(3, GoogleReviewCheck.GoogleReviewStars);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRatePopupRated"));
        Assert.True(RateManager.Instance.IsGameRated);
        Assert.Equal(UnityAppIDs.GameAppLink, Application.LastOpenedUrl);
        // StartsWith pins the show reason and the mark but leaves the event's remaining parameters
        // free.
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: rate_us (show_reason: rate_popup; rate_result: 3;"));
        Assert.False(popup.IsActive);
    }

    [Fact]
    public void NotRateReportsZeroAndThePopupWaitsADayAndNeverShowsOnceRated()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(1f);
        // Showing through the manager rather than the hub button makes the logged reason not_rated
        // instead of rate_popup.
        RateManager.Instance.TryShowRatePopup();
        RatePopup popup = ScreensManager.Instance.GetScreen<RatePopup>();
        Assert.True(EventSystem.Click(Field<Button>(popup, "_notRateButton").gameObject));
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: rate_us (show_reason: not_rated; rate_result: 0;"));
        Assert.False(RateManager.Instance.IsGameRated);
        Assert.Equal(1, RateManager.Instance.ShowsCount);
        // One dismissal counts as a show and blocks another until enough time has passed since
        // LastShowedRateDate.
        Assert.False(RateManager.Instance.CanShow);

        // Moving the date two days back is enough to allow a show again.
        RateManager.Instance.LastShowedRateDate = System.DateTime.Now.AddDays(-2);
        Assert.True(RateManager.Instance.CanShow);
        RateManager.Instance.IsGameRated = true;
        // A rated game is never asked again, even when CanShow is true, so ShowsCount stays at 1.
        RateManager.Instance.TryShowRatePopup();
        Assert.Equal(1, RateManager.Instance.ShowsCount);
    }
}

public class AdMoneyButtonTests : EngineTest
{
    [Fact]
    public void ButtonShowsTheRewardAndAWatchedVideoGrantsItARefusedOneDoesNot()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        var handler = Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance;
        // The ad SDK may already be initialized earlier in the same process, and this check keeps
        // Initialize from being called a second time.
        if (!MaxSdk.Calls.Any(c => c.Method == "InitializeSdk"))
            AdvertisementManager.Instance.Initialize();
        var go = new GameObject("AdMoney");
        var button = go.AddComponent<Button>();
        var adMoney = go.AddComponent<ButtonGetAdMoney>();
        var reward = ScriptableObject.CreateInstance<Belnetor.ResourcesFramework.Demo.MainCurrencyRewardSO>();
        // JsonUtility fills the private serialized amount, giving the 50 that both the label and
        // the balance check expect.
        JsonUtility.FromJsonOverwrite("{\"amountToAdd\":50}", reward);
        var switchable = go.AddComponent<SwitchableUiButtonElement>();
        Set(switchable, "_button", button);
        // The enum type is taken from the field itself, so "Interactable" is parsed without naming
        // that type. Enum.Parse throws if the member is absent.
        Set(switchable, "_switchType", System.Enum.Parse(typeof(SwitchableUiButtonElement).GetField("_switchType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType, "Interactable"));
        Set(adMoney, "button", button);
        Set(adMoney, "_adReward", reward);
        Set(adMoney, "_adMoneyText", new GameObject("text").AddComponent<Text>());
        Set(adMoney, "_switchable", switchable);
        // Eleven seconds of frames run before the first show, the same wait the ad spend test uses
        // before its rewarded show.
        EngineLoop.RunSeconds(11);
        adMoney.Show();
        Assert.Equal("50", ((Text)typeof(ButtonGetAdMoney).GetField("_adMoneyText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(adMoney)).text);
        Assert.True(button.interactable);

        int before = handler.Balance;
        Assert.True(EventSystem.Click(go));
        // The reward arrives a few frames after the click, not during it.
        EngineLoop.RunFrames(3);
        Assert.Equal(before + 50, handler.Balance);

        // Ads are switched back on straight after the click and before any frame runs, so the
        // refusal must already be settled inside the click.
        AdvertisementManager.Instance.IsAdsDisabled = true;
        Assert.True(EventSystem.Click(go));
        AdvertisementManager.Instance.IsAdsDisabled = false;
        EngineLoop.RunFrames(3);
        Assert.Equal(before + 50, handler.Balance);
    }
}

public class ClickFeedbackTests : EngineTest
{
    /// <summary>
    /// A bare ScreenBase subclass, so the screen prefab loads under a type and runs the base
    /// create, show and hide.
    /// </summary>
    private class FeedbackScreen : ScreenBase { }

    [Fact]
    public void ScreenButtonsPlayTheirSoundsAndVibrateWhileTheScreenIsShown()
    {
        var screen = Object.Instantiate(Resources.Load<FeedbackScreen>("Screens/FeedbackScreen"));
        var sound = new GameObject("sound").AddComponent<Button>().gameObject.AddComponent<SoundButton>();
        var taptic = new GameObject("taptic").AddComponent<Button>().gameObject.AddComponent<TapticButton>();
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        typeof(SoundButton).GetField("_clickSounds", flags).SetValue(sound, new[] { "Click" });
        typeof(TapticButton).GetField("impactFeedbackType", flags).SetValue(taptic, TapticPlugin.ImpactFeedback.Medium);
        foreach (ButtonBase b in new ButtonBase[] { sound, taptic })
        {
            // The buttons are built in code, so ButtonBase's private button reference is wired by
            // hand before the screen is created.
            typeof(ButtonBase).GetField("button", flags).SetValue(b, b.GetComponent<Button>());
            b.transform.SetParent(screen.transform);
        }
        screen.Create();
        screen.Show();
        // The Taptic preference is 1 before the clicks, and the vibration counts below rely on
        // that.
        PlayerPrefs.SetInt("Taptic", 1);

        Assert.True(EventSystem.Click(sound.gameObject));
        Assert.True(EventSystem.Click(taptic.gameObject));
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip != null && s.clip.name == "Click");
        // Only the taptic button vibrates: two clicks, one vibration.
        Assert.Equal(1, Handheld.VibrateCount);

        screen.Hide();
        EngineLoop.RunSeconds(1f);
        // Click's result is not asserted because the hidden screen's button may not take it.
        // Either way the vibration count must stay at 1.
        EventSystem.Click(taptic.gameObject);
        Assert.Equal(1, Handheld.VibrateCount);
    }
}

public class CoinFlyTests : EngineTest
{
    [Fact]
    public void CoinsFlyToTheTargetThenSoundBounceAndVibrateAndTheCallbackComesOnceAllAreGone()
    {
        PlayerPrefs.SetInt("Taptic", 1);
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        var controller = new GameObject("Coins").AddComponent<CurrencyAnimationController>();
        var root = new GameObject("root").transform;
        var target = new GameObject("target").transform;
        // The target is 100 units along x, far beyond the 5-unit collide distance at spawn.
        target.position = new Vector3(100, 0, 0);
        typeof(CurrencyAnimationController).GetField("spawnCurrencyRoot", flags).SetValue(controller, root);
        // The controller's collide key differs from the first-collide key, so the two multicall
        // entries are kept apart.
        typeof(CurrencyAnimationController).GetField("collideIteractionMulticallInfo", flags).SetValue(controller, new MulticallInfo { Key = "coinCollide" });
        controller.TargetCurrencyPoint = target;
        var settings = ScriptableObject.CreateInstance<CurrencyAnimationSettings>();
        settings.CurrencyBasePrefab = new GameObject("coin").AddComponent<CurrencyUiObject>();
        settings.FirstCollideCorutineActionNum = 1;
        settings.FirstCollideMulticallInfo = new MulticallInfo { Key = "coinFirst", LockTime = 5 };
        settings.RandomDistanceMin = 10;
        settings.RandomDistanceMax = 20;
        // Equal Min and Max pin each random range. The same applies to the three coins and the 1.5
        // s delay below.
        settings.SpawnScaleObjectColor = new MinMaxFloat { Min = 0.5f, Max = 0.5f };
        settings.SpawnCurveDuration = 0.2f;
        settings.SpawnScaleCurve = settings.MoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        settings.DistanceToCollideTarget = 5;
        settings.UsingDefaultCollideInteraction = true;
        settings.CollideSound = "Click";
        settings.CollideTaptic = TapticPlugin.ImpactFeedback.Light;
        settings.MoveCurveDuration = 1;
        settings.TargetPointBounceAmount = 1.2f;
        settings.TargetPointBounceDuration = 0.2f;
        int done = 0, first = 0;

        controller.Play(new CurrencyAnimationSpawnInfo { CurrencyCount = new MinMaxFloat { Min = 3, Max = 3 }, SpawnDelay = new MinMaxFloat { Min = 1.5f, Max = 1.5f } },
            settings, () => done++, () => first++);
        // After 1.6 s one coin sits under the root and none has reached the target, so the
        // first-arrival callback has not run.
        EngineLoop.RunSeconds(1.6f);
        Assert.Equal((1, 0), (root.childCount, first));
        // By 2.9 s the root is empty and the first-arrival callback has run once, yet completion
        // has still not been reported.
        EngineLoop.RunSeconds(1.3f);
        Assert.Equal((0, 1, 0), (root.childCount, first, done));
        EngineLoop.RunSeconds(3f);

        Assert.Equal(0, root.childCount);
        Assert.Equal(1, done);
        Assert.True(Handheld.VibrateCount >= 1);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "Click");
        // The bounce up to 1.2 has ended, leaving the target's scale back at one.
        Assert.Equal(Vector3.one, target.localScale);
    }
}

public class AdSpendTests : EngineTest
{
    [Fact]
    public void AdSpendPaysWithAWatchedVideoAndIsRefusedWhenAdsAreOff()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        if (!MaxSdk.Calls.Any(c => c.Method == "InitializeSdk"))
            AdvertisementManager.Instance.Initialize();
        var spend = ScriptableObject.CreateInstance<SpendForAdSettings>();
        // The placement set here is what the analytics line reports as AdPlace.
        JsonUtility.FromJsonOverwrite("{\"_placement\":\"shop_unlock\"}", spend);
        var results = new System.Collections.Generic.List<bool>();
        EngineLoop.RunSeconds(11);

        // Results arrive through the callback. The expected order is true for the watched video,
        // then false while ads are off.
        spend.TrySpend(results.Add);
        // The frames let the first result come in before ads are disabled.
        EngineLoop.RunFrames(3);
        AdvertisementManager.Instance.IsAdsDisabled = true;
        spend.TrySpend(results.Add);
        AdvertisementManager.Instance.IsAdsDisabled = false;

        Assert.Equal(new[] { true, false }, results);
        Assert.Contains(Logs, l => l.StartsWith("Log: Analytics event: AdShow (AdType: rewarded; Result: success; AdPlace: shop_unlock;"));
    }
}

public class ShopScreenTests : EngineTest
{
    private static DefaultSkinShopSection Section(string key, Transform parent)
    {
        var section = Object.Instantiate(Resources.Load<DefaultSkinShopSection>("Prefabs/DefaultSkinShopSection"), parent);
        // The section key is written into the instance's private field before the section joins
        // the shop.
        JsonUtility.FromJsonOverwrite("{\"_sectionKey\":\"" + key + "\"}", section);
        return section;
    }

    [Fact]
    public void ShopOpensOnItsSectionAndArrowsAndTabsSwitchIt()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(1f);
        var shop = Object.Instantiate(Resources.Load<HorizontalShopScreen>("Screens/HorizontalShopScreen"));
        DefaultSkinShopSection hats = Section("Hats", shop.transform), shirts = Section("Shirts", shop.transform);
        // Hats comes first in the list, and it is the section the shop opens on.
        SkinTests.Set(shop, "_sections", new System.Collections.Generic.List<ShopSectionBase> { hats, shirts });
        var changed = new System.Collections.Generic.List<ShopSectionBase>();
        shop.OnSectionChanged += changed.Add;
        shop.Create();
        // The shop is put at the front of the manager's private screen list so that switching to
        // the Shop state finds this instance. It is taken out again at the end of the test.
        var screens = (System.Collections.Generic.List<ScreenBase>)SkinTests.Field(typeof(ScreensManager), "existedScreens").GetValue(ScreensManager.Instance);
        screens.Insert(0, shop);
        GameManager.Instance.SwitchGameState(GameState.Shop);

        Assert.True(shop.IsActive);
        Assert.Same(hats, shop.CurrentSection);
        Assert.True(((GameObject)SkinTests.Field(hats.GetType(), "_rootSectionObject").GetValue(hats)).activeSelf);
        Assert.False(((GameObject)SkinTests.Field(shirts.GetType(), "_rootSectionObject").GetValue(shirts)).activeSelf);

        Assert.True(EventSystem.Click(((Button)SkinTests.Field(typeof(ShopScreenBase), "_switchSectionRight").GetValue(shop)).gameObject));
        Assert.Same(shirts, shop.CurrentSection);
        Assert.Equal("Shirts", ((Text)SkinTests.Field(typeof(HorizontalShopScreen), "_currentSectionHeader").GetValue(shop)).text);
        Assert.True(EventSystem.Click(((Button)SkinTests.Field(typeof(SelectShopSectionButton), "_selectSectionButton").GetValue(SkinTests.Field(hats.GetType(), "_selectSectionButton").GetValue(hats))).gameObject));
        // Opening on hats raises no change. Only the arrow and the tab do, in that order.
        Assert.Equal(new ShopSectionBase[] { shirts, hats }, changed);
        Assert.False(((GameObject)SkinTests.Field(shirts.GetType(), "_rootSectionObject").GetValue(shirts)).activeSelf);

        screens.Remove(shop);
    }
}

public class ResourceDeepLinkTests : EngineTest
{
    [Fact]
    public void ALinkThatStartsTheGameShowsTheRewardOnceTheScreensLoadAndTheRunningGameTakesLinks()
    {
        var money = Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance;
        // The link comes in before the GameManager exists, so the reward popup shows only after
        // startup has loaded the screens.
        Application.OpenDeepLink("game://open?coins=1");
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(2f);
        int before = money.Balance;
        var popup = ScreensManager.Instance.GetScreen<RewardPopupTwoButtons>();
        Assert.True(popup.IsActive);
        Assert.True(ScreensPopupsTests.Tap(popup, "mainClaimButton"));
        Assert.Equal(before + 100, money.Balance);
        // The claim stores a per-reward collected flag under this key.
        Assert.Equal(1, PlayerPrefs.GetInt("MainMoney100_deeplink_collected"));

        // While the game runs, a link is handled at once. The coins are not paid a second time,
        // since only one "Player received" line exists, and the gift key has no handler.
        Application.OpenDeepLink("game://open?coins=1&&gift=2");
        Assert.Single(Logs, l => l.StartsWith("Log: Player received"));
        Assert.Contains("Log: Implementation was not found for key is gift", Logs);
    }
}

public class PrivacyTests : EngineTest
{
    private static readonly System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    private PrivacyPolicyPopup StartIn(string country)
    {
        // The location lookup is pointed at a local file URI holding the country answer, so the
        // result comes from disk.
        System.IO.Directory.CreateDirectory(DataPath);
        string file = System.IO.Path.Combine(DataPath, "geo.json");
        System.IO.File.WriteAllText(file, "{\"status\": \"success\", \"country\": \"" + country + "\"}");
        var settings = (LocationRemoteSettings)typeof(LocationManager).GetField("locationRemoteSettings", Flags).GetValue(LocationManager.Instance);
        JsonUtility.FromJsonOverwrite("{\"uri\": \"" + new System.Uri(file).AbsoluteUri + "\"}", settings);
        new GameObject("GameManager").AddComponent<GameManager>();
        var watch = System.Diagnostics.Stopwatch.StartNew();
        PrivacyPolicyPopup popup = null;
        // The lookup answers asynchronously, so frames are polled for up to 2 s of wall time. The
        // result may be null or inactive if the popup never shows.
        while (watch.Elapsed.TotalSeconds < 2 && !(popup != null && popup.IsActive))
        {
            EngineLoop.RunFrame();
            popup = ScreensManager.Instance.GetScreen<PrivacyPolicyPopup>();
            System.Threading.Thread.Sleep(1);
        }
        return popup;
    }

    [Fact]
    public void ListedCountryIsAskedTheToggleRevealsAcceptAndTheConsentIsRememberedOnTheNextRun()
    {
        int accepted = 0;
        PrivacyPolicyManager.Instance.OnAccepted += () => accepted++;
        PrivacyPolicyPopup popup = StartIn("Germany");
        Assert.True(popup.IsActive);
        var toggle = (Toggle)typeof(PrivacyPolicyPopup).GetField("acceptToggle", Flags).GetValue(popup);
        var accept = (Button)typeof(PrivacyPolicyPopup).GetField("acceptButton", Flags).GetValue(popup);
        Assert.StartsWith("We keep only", ((Text[])typeof(PrivacyPolicyPopup).GetField("policyTexts", Flags).GetValue(popup))[0].text);
        // The accept button stays hidden until the toggle is on.
        Assert.False(accept.gameObject.activeSelf);

        toggle.isOn = true;
        Assert.True(EventSystem.Click(accept.gameObject));
        Assert.Equal(1, accepted);
        Assert.True(PrivacyPolicyManager.Instance.IsAccepted);
        Assert.False(popup.IsActive);

        // On a second start the stored consent means no active popup. The ?. also covers a popup
        // that never appeared.
        Assert.False(StartIn("Germany")?.IsActive == true);
    }

    [Fact]
    public void OtherCountriesAreNotAskedAndRemovingTheDataForgetsTheConsent()
    {
        Assert.False(StartIn("Brazil").IsActive);
        PrivacyPolicyManager.Instance.IsAccepted = true;
        // RemoveData clears a consent that was set directly.
        PrivacyPolicyManager.Instance.RemoveData();
        Assert.False(PrivacyPolicyManager.Instance.IsAccepted);
    }
}
