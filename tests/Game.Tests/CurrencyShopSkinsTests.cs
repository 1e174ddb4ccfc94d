/*
 * Tests currency handlers, currency rewards and spend settings, skin handlers, skin rewards and
 * the object skin controller, and then the shop screen end to end by clicking its buttons through
 * EventSystem.Click. Shared helpers set up state that the other test classes reuse: Money brings
 * the main balance to a given value, Field and Set reach private fields anywhere up a type's
 * hierarchy, Store resets the default skins and reloads them from the save, OpenShop starts the
 * game and opens the shop from the menu, and Worn reads what the player's body shows. Prices,
 * balances and unlock counts are checked as numbers after each click, with frames run wherever the
 * scene must update.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CurrencyTests : EngineTest
{
    /// <summary>
    /// Initializes the handler and then adds the difference to the wanted balance; from 30 to 10
    /// that is AddResource(-20), and nothing is added when the balance already matches.
    /// </summary>
    internal static MainMoneyHandler Money(int balance)
    {
        MainMoneyHandler money = MainMoneyHandler.Instance;
        money.Initialize();
        if (money.Balance != balance) money.AddResource(balance - money.Balance);
        return money;
    }

    [Fact]
    public void ChangesRaiseUpdateBalanceAndAreSavedUnderEachHandlersKey()
    {
        MainMoneyHandler money = Money(0);
        KeysCurrencyHandler.Instance.Initialize();
        KeysCurrencyHandler.Instance.AddResource(3);
        var updates = new List<(int, int)>();
        Action<CurrencyUpdateData> record = d => updates.Add((d.newBalance, d.oldBalance));
        money.UpdateBalance += record;
        try
        {
            // Trace: adding 120 raises (120, 0); spending 121 fails and raises nothing; spending
            // 20 raises (100, 120); removing 500 from 100 raises nothing and the balance stays
            // 100.
            money.AddResource(120);
            Assert.False(money.TrySpend(121));
            Assert.True(money.TrySpend(20));
            money.RemoveResource(500);
        }
        finally
        {
            money.UpdateBalance -= record;
        }

        Assert.Equal(new[] { (120, 0), (100, 120) }, updates);
        Assert.True(money.IsEnoughCurrency(100) && !money.IsEnoughCurrency(101));
        // Both handlers write to the same file, each under its own balance key.
        string file = File.ReadAllText(Path.Combine(DataPath, "\u0421urrenciesData.es3"));
        Assert.Contains("<property name=\"MainMoneyBalance\">100</property>", file);
        Assert.Contains("<property name=\"KeysBalance\">3</property>", file);
        // Initialize reads the saved 100 back.
        money.Initialize();
        Assert.Equal(100, money.Balance);
    }

    [Fact]
    public void HandlerCreatorPutsEachNewHandlerUnderTheKeptRoot()
    {
        // Each call creates a new handler, and both are placed under one shared parent named
        // "[Resources.Handlers]".
        KeysCurrencyHandler first = ResourceHandlerCreator.GetHandler<KeysCurrencyHandler>();
        KeysCurrencyHandler second = ResourceHandlerCreator.GetHandler<KeysCurrencyHandler>();

        Assert.NotSame(first, second);
        Assert.Equal("[Resources.Handlers]", first.transform.parent.name);
        Assert.Same(first.transform.parent, second.transform.parent);
    }

    [Fact]
    public void CurrencyRewardGrantsItsAmountTimesTheMultiplierAndShowsTheCurrency()
    {
        MainMoneyHandler money = Money(10);
        var reward = ScriptableObject.CreateInstance<MainCurrencyRewardSO>();
        // amountToAdd is private, so it is filled through a JSON overwrite.
        JsonUtility.FromJsonOverwrite("{\"amountToAdd\": 40}", reward);

        // Trace: 10 + 40, then with a multiplier of 1.5, 40 * 1.5 = 60 more, making 110; Text and
        // Count stay at the base 40.
        reward.Collect();
        reward.RewardMultiplier = 1.5f;
        reward.Collect();

        Assert.Equal(110, money.Balance);
        Assert.Equal("40", reward.Text);
        Assert.Equal("Main Money", reward.RewardType);
        Assert.Equal(2f, reward.RewardWeight);
        Assert.Same(money.CurrencyData.Sprite, reward.Icon);
        Assert.Equal(40, reward.Count);
    }

    [Fact]
    public void TestAddMoneyGrants200OnStart()
    {
        MainMoneyHandler money = Money(5);
        // The demo component adds 200 on its first frame: 5 + 200 = 205.
        new GameObject("Demo").AddComponent<TestAddMoney>();
        EngineLoop.RunFrame();
        Assert.Equal(205, money.Balance);
    }

    [Fact]
    public void MainCurrencySpendPaysRaisesAndSavesItsPriceAndRefusesWhenShort()
    {
        MainMoneyHandler money = Money(100);
        var settings = ScriptableObject.CreateInstance<SpendMainCurrencySettings>();
        // The price is kept under the asset's name, so the reloaded instance below uses the same
        // name to read it.
        settings.name = "UnlockPrice";
        settings.Initialize();
        int refreshes = 0;
        settings.OnRefresh += () => refreshes++;
        var results = new List<bool>();
        try
        {
            // Trace: at 100 the first spend pays 50 and the next price shows as 51; the second
            // spend finds 50 short of 51 and reports false; only the paid spend raises OnRefresh.
            settings.TrySpend(results.Add);
            Assert.Equal("51", settings.Text);
            settings.TrySpend(results.Add);
        }
        finally
        {
            settings.Dispose();
        }

        Assert.Equal(new[] { true, false }, results);
        Assert.Equal(50, money.Balance);
        Assert.Equal(1, refreshes);
        var reloaded = ScriptableObject.CreateInstance<SpendMainCurrencySettings>();
        reloaded.name = "UnlockPrice";
        reloaded.Initialize();
        reloaded.Dispose();
        // A fresh instance with the same name shows 51, so the raised price was saved.
        Assert.Equal("51", reloaded.Text);
    }
}

public class SkinTests : EngineTest
{
    internal static FieldInfo Field(Type type, string field, bool required = true)
    {
        // Walks up the base types, so a field declared on any ancestor is found, public or not; a
        // missing required field throws MissingFieldException, otherwise null is returned.
        for (; type != null; type = type.BaseType)
            if (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) is FieldInfo info) return info;
        return required ? throw new MissingFieldException(field) : null;
    }

    internal static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    // The default skin handler as a run starts on this test's save: its shipped skins, none bought yet.
    internal static DefaultSkinResourceHandler Store()
    {
        DefaultSkinResourceHandler store = DefaultSkinResourceHandler.Instance;
        // Each shipped skin gets a new SkinValue with its own id before the save is reloaded.
        store.AvailableSkins.ForEach(x => Set(x, "_skin", new SkinValue(x.Id)));
        store.LoadData();
        return store;
    }

    /// <summary>
    /// Finds a shipped skin by id in a freshly reset store.
    /// </summary>
    internal static DefaultSkinReward Skin(string id) => (DefaultSkinReward)Store().AvailableSkins.Find(x => x.Id == id);

    [Fact]
    public void ShippedSkinsWithoutAnAdvertEntryAreOfferedAndTheConnectorAndTheExampleHandlerResetToTheirDefault()
    {
        DefaultSkinResourceHandler store = Store();
        // Of the three shipped skins only red and gold are listed; basic, the default, is not
        // among the unpurchased ones.
        Assert.Equal(new[] { "red", "gold" }, store.NotPurchasedSkins.Select(x => x.Id));

        // After UnlockRandom the unpurchased list still holds 2 skins.
        store.UnlockRandom();
        Assert.Equal(2, store.NotPurchasedSkins.Count);
        store.Use("red");
        var connector = new GameObject("Connector").AddComponent<SkinsResourcesHandlerConnector>();
        Set(store, "_mainConnector", connector);
        store.Initialize();
        // Resetting through the connector switches the store back to its default skin after red
        // was put on.
        connector.ResetToDefault();
        Assert.True(store.IsUseDefaultSkin);

        ExampleSkinResourceHandler example = ExampleSkinResourceHandler.Instance;
        example.AddResource(new SkinValue("unknown"));
        // After an unknown skin is added, ResetToDefault uses the default skin and the handler
        // owns "example_basic".
        example.ResetToDefault();
        Assert.True(example.IsUseDefaultSkin && example.HasResource(new SkinValue("example_basic")));
    }

    [Fact]
    public void ASkinRewardOfTheBaseTypeIsCollectedThroughItsTypesHandler()
    {
        DefaultSkinResourceHandler store = Store();
        // A reward typed on the base generic class still finds DefaultSkinResourceHandler:
        // collecting moves red from Locked to Unlocked and out of the unpurchased list.
        var red = ScriptableObject.CreateInstance<SkinRewardSO<DefaultSkinResourceHandler>>();
        Set(red, "_skin", new SkinValue("red"));
        Assert.Equal(SkinState.Locked, red.CurrentSkinState);

        red.Collect();
        Assert.Equal(SkinState.Unlocked, red.CurrentSkinState);
        Assert.DoesNotContain(store.NotPurchasedSkins, x => x.Id == "red");
    }

    [Fact]
    public void SelectedObjectSkinIsPutOnEachAttachPointAndBonesAreRemappedByName()
    {
        var controller = new GameObject("Character").AddComponent<CharacterObjectsSkinController>();
        JsonUtility.FromJsonOverwrite("{\"_skinContainers\": [{\"SkinType\": 2}]}", controller);
        // The private container list is created through JSON and its first element is then read
        // back through reflection.
        var container = ((System.Collections.IList)Field(typeof(CharacterObjectsSkinController), "_skinContainers").GetValue(controller))[0];
        Transform left = new GameObject("Left").transform, right = new GameObject("Right").transform;
        // Two attach points; after the refresh each gets exactly one copy of the hat.
        Set(container, "SkinPoint", new List<Transform> { left, right });
        var hat = new ObjectSkinInfo { SkinType = SkinType.Hat, SkinElements = new List<ObjectSkinElement> { new ObjectSkinElement { Type = SkinType.Hat, SkinPrefab = new GameObject("Hat") } } };

        SkinsManager.Instance.SelectSkin("Hats", hat);
        SkinsManager.Instance.RefreshAll();
        // The copies only appear after a frame has run.
        EngineLoop.RunFrame();

        Assert.Equal(1, left.childCount);
        Assert.Equal(1, right.childCount);
        Transform skeleton = new GameObject("Skeleton").transform, spine = new GameObject("Spine").transform;
        spine.SetParent(skeleton);
        var origin = new GameObject("Origin").AddComponent<SkinnedMeshRenderer>();
        origin.bones = new[] { new GameObject("Spine").transform };
        var target = new GameObject("Target").AddComponent<SkinnedMeshRenderer>();
        // Bones are mapped by name: the origin bone called "Spine" becomes the skeleton's own
        // Spine transform, and GetBonesRecursive lists it among the skeleton's children.
        target.ReplaceBones(origin, new Dictionary<string, Transform> { ["Spine"] = spine });
        Assert.Same(spine, target.bones[0]);
        Assert.Contains(spine, skeleton.GetBonesRecursive());
    }
}

public class ShopStateTests : EngineTest
{
    // The skin the level's player wears: the name set and the mesh its body shows.
    internal static (string, bool) Worn()
    {
        // Reads the character tagged "Player" and returns its current skin name together with
        // whether a skin element of that name has its mesh on the renderer now.
        CharacterSkinController body = GameObject.FindWithTag("Player").GetComponent<CharacterBase>().CharacterSkinController;
        var renderer = body.GetComponent<SkinnedMeshRenderer>();
        return (body.CurrentSkinInfo?.Name, renderer.GetComponents<RendererSkinElement>().Any(e => e.Name == body.CurrentSkinInfo?.Name && e.Mesh == renderer.sharedMesh));
    }

    [Fact]
    public void TheShopShowsItsCharactersTheChosenOneHoldsTheGunAndThePlayerWearsTheChosenSkinInLaterLevelsAndRuns()
    {
        ShopScreenBase shop = OpenShop(100);
        CharacterBase[] characters = UnityEngine.Object.FindObjectOfType<ShopGameStateEntity>().GetComponentsInChildren<CharacterBase>();
        GameObject Root(CharacterBase c) => (GameObject)SkinTests.Field(typeof(CharacterBase), "_hideRootTarget").GetValue(c);
        string Gun(CharacterBase c) => c.MainTransform.GetComponentInChildren<WeaponBase>()?.name;
        // Three shop characters, one per shipped skin, all shown at first; only the basic one
        // holds the "Punch" weapon and the player wears Basic.
        Assert.Equal(new[] { "basic", "red", "gold" }, characters.Select(c => c.DefaultSkin.Id));
        Assert.All(characters, c => Assert.True(Root(c).activeSelf));
        Assert.Equal(new[] { "Punch", null, null }, characters.Select(Gun));
        Assert.Equal(("Basic", true), Worn());

        // With 100 in hand, the first click on red buys it and the second puts it on; after a
        // frame the weapon moves to the red character and the player wears Red.
        Assert.True(EventSystem.Click(Action(shop, "red")) && EventSystem.Click(Action(shop, "red")));
        EngineLoop.RunFrame();
        Assert.Equal(new[] { null, "Punch", null }, characters.Select(Gun));
        Assert.Equal(("Red", true), Worn());
        Assert.True(EventSystem.Click(shop.GetComponentsInChildren<Button>().First(b => b.name == "closeButton").gameObject));
        EngineLoop.RunFrame();
        // Closing hides every character root and removes every weapon.
        Assert.All(characters, c => Assert.False(Root(c).activeSelf || Gun(c) != null));

        // The next level, then the next run: a new player wears the skin chosen before it was made.
        ProgressSkinTests.Win();
        ProgressSkinTests.Next();
        Assert.Equal("Level2(Clone)", GameManager.Instance.CurrentLevel.name);
        // The player made for Level2, and the one made after a reset and a new start, both wear
        // Red.
        Assert.Equal(("Red", true), Worn());
        EngineLoop.Reset();
        StartGame();
        Assert.Equal(("Red", true), Worn());
    }

    // The game started on this test's save with this balance, its shop opened by the menu's shop tab.
    internal static ShopScreenBase OpenShop(int balance)
    {
        // Resets the skin store, sets the balance, adds a GameManager and runs one second before
        // the menu's ShopButton is clicked.
        SkinTests.Store();
        CurrencyTests.Money(balance);
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(1f);
        Assert.True(EventSystem.Click(GameObject.Find("ShopButton")));
        return ScreensManager.Instance.GetScreen<ShopScreenBase>();
    }

    // The action button (buy, put on) of the skin's button in the shop.
    private static GameObject Action(ShopScreenBase shop, string skin) =>
        shop.GetComponentsInChildren<DefaultSkinShopButton>(true).First(b => b.Skin.Id == skin).transform.Find("actionButton").gameObject;

    [Fact]
    public void SkinsAreBoughtPutOnAndSwitchedBackAndClosingTheShopLeavesTheShopStateForTheMenu()
    {
        ShopScreenBase shop = OpenShop(60);
        DefaultSkinResourceHandler store = DefaultSkinResourceHandler.Instance;
        Assert.Equal(new[] { "basic", "red", "gold" }, shop.GetComponentsInChildren<DefaultSkinShopButton>().Select(x => x.Skin.Id));
        // Gold has no price: it is won, not sold (for 0).
        Assert.False(EventSystem.Click(Action(shop, "gold")));
        // Basic is worn, so its action button is hidden.
        Assert.False(Action(shop, "basic").activeSelf);

        // At 60 the click does not buy red; after 50 more the same click buys it, and 110 - 100
        // leaves 10.
        EventSystem.Click(Action(shop, "red"));
        Assert.False(store.HasResource(new SkinValue("red")));
        MainMoneyHandler.Instance.AddResource(50);
        EventSystem.Click(Action(shop, "red"));
        Assert.Equal(10, MainMoneyHandler.Instance.Balance);
        // A bought skin does not add to the "opened_by_button_Skins" count.
        Assert.Equal(0, PlayerPrefs.GetInt("opened_by_button_Skins"));
        Assert.True(EventSystem.Click(Action(shop, "red")));
        Assert.Equal("red", store.UsedSkin);
        Assert.Equal(("Red", true), Worn());
        // With red worn, basic's action button shows and red's is hidden.
        Assert.True(Action(shop, "basic").activeSelf && !Action(shop, "red").activeSelf);
        Assert.True(EventSystem.Click(Action(shop, "basic")));
        Assert.Equal("basic", store.UsedSkin);

        Assert.True(EventSystem.Click(shop.GetComponentsInChildren<Button>().First(b => b.name == "closeButton").gameObject));
        // Closing returns the game to the menu state, showing the menu screen and hiding the shop.
        Assert.Equal(GameState.Menu, GameManager.Instance.GameState);
        Assert.True(ScreensManager.Instance.GetScreen<MenuScreen>().IsActive && !shop.IsActive);
        Assert.True(EventSystem.Click(GameObject.Find("ShopButton")));
        Assert.True(EventSystem.Click(Action(shop, "red")));
        // Reloading the store gives red, so putting a skin on is saved.
        store.LoadData();
        Assert.Equal("red", store.UsedSkin);
    }

    [Fact]
    public void UnlockRandomWakesWhenMoneyComesThenPaysOnceUnlocksOneLockedSkinAndCountsItsOwnUnlock()
    {
        ShopScreenBase shop = OpenShop(0);
        GameObject unlock = GameObject.Find("UnlockRandomButton");
        // At 0 the unlock button cannot be pressed; adding 160 makes it pressable.
        Assert.False(unlock.GetComponent<Button>().interactable);

        MainMoneyHandler.Instance.AddResource(160);
        Assert.True(unlock.GetComponent<Button>().interactable);
        Assert.True(EventSystem.Click(unlock));
        // During the search the shop takes no tap: neither a second search nor Red's own purchase.
        Assert.False(EventSystem.Click(unlock));
        Assert.False(EventSystem.Click(Action(shop, "red")));
        // Two seconds let the search finish; 160 - 50 leaves 110, and exactly one of red and gold
        // is now owned.
        EngineLoop.RunSeconds(2f);

        Assert.Equal(110, MainMoneyHandler.Instance.Balance);
        Assert.Single(new[] { "red", "gold" }, id => DefaultSkinResourceHandler.Instance.HasResource(new SkinValue(id)));
        // The next unlock price shows as 51.
        Assert.Equal("51", shop.GetComponentInChildren<UnlockRandomElementButton>().transform.Find("unlockRandomText").GetComponent<Text>().text);
        Assert.True(EventSystem.Click(unlock));
        EngineLoop.RunSeconds(2f);
        Assert.False(unlock.GetComponent<Button>().interactable);
        // Each unlock through the button adds one to the "opened_by_button_Skins" count, 2 after
        // both.
        Assert.Equal(2, PlayerPrefs.GetInt("opened_by_button_Skins"));
    }
}
