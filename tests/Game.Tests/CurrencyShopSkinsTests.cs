using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using Xunit;

public class CurrencyTests : EngineTest
{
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
        string file = File.ReadAllText(Path.Combine(DataPath, "\u0421urrenciesData.es3"));
        Assert.Contains("<property name=\"MainMoneyBalance\">100</property>", file);
        Assert.Contains("<property name=\"KeysBalance\">3</property>", file);
        money.Initialize();
        Assert.Equal(100, money.Balance);
    }

    [Fact]
    public void HandlerCreatorPutsEachNewHandlerUnderTheKeptRoot()
    {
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
        JsonUtility.FromJsonOverwrite("{\"amountToAdd\": 40}", reward);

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
        new GameObject("Demo").AddComponent<TestAddMoney>();
        EngineLoop.RunFrame();
        Assert.Equal(205, money.Balance);
    }

    [Fact]
    public void MainCurrencySpendPaysRaisesAndSavesItsPriceAndRefusesWhenShort()
    {
        MainMoneyHandler money = Money(100);
        var settings = ScriptableObject.CreateInstance<SpendMainCurrencySettings>();
        settings.name = "UnlockPrice";
        settings.Initialize();
        int refreshes = 0;
        settings.OnRefresh += () => refreshes++;
        var results = new List<bool>();
        try
        {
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
        Assert.Equal("51", reloaded.Text);
    }
}

public class SkinTests : EngineTest
{
    internal static FieldInfo Field(Type type, string field, bool required = true)
    {
        for (; type != null; type = type.BaseType)
            if (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) is FieldInfo info) return info;
        return required ? throw new MissingFieldException(field) : null;
    }

    internal static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    internal static DefaultSkinReward Skin(string id, string name, int adverts = 3)
    {
        var skin = ScriptableObject.CreateInstance<DefaultSkinReward>();
        JsonUtility.FromJsonOverwrite("{\"_skin\": {\"SkinId\": \"" + id + "\", \"Progress\": {}}, \"_skinGetInfos\": [{\"SkinGetType\": 5, \"Value\": " + adverts + "}, {\"SkinGetType\": 0, \"Value\": 1}], \"_skinInfo\": {\"SkinType\": 1, \"Name\": \"" + name + "\"}}", skin);
        return skin;
    }

    // The default skin handler holds these skins and starts from this test's empty save.
    internal static DefaultSkinResourceHandler Store(params DefaultSkinReward[] skins)
    {
        DefaultSkinResourceHandler handler = DefaultSkinResourceHandler.Instance;
        var saved = new[] { "_defaultSkins", "_availableSkins", "_availableProgressSkins" }.Select(f => (f, Field(handler.GetType(), f).GetValue(handler))).ToList();
        EngineTest.TestEnded += () => saved.ForEach(s => Set(handler, s.f, s.Item2));
        Set(handler, "_defaultSkins", new List<RewardSO> { skins[0] });
        Set(handler, "_availableSkins", new List<RewardSO>(skins));
        Set(handler, "_availableProgressSkins", new List<RewardSO>(skins[1..]));
        handler.LoadData();
        return handler;
    }

    [Fact]
    public void AdvertProgressUnlocksTheSkinAndUsingItIsShownSavedAndRestored()
    {
        DefaultSkinReward basic = Skin("basic", "Basic"), red = Skin("red", "Red");
        DefaultSkinResourceHandler store = Store(basic, red);
        var body = new GameObject("Body").AddComponent<SkinnedMeshRenderer>();
        body.enabled = false;
        var element = body.gameObject.AddComponent<RendererSkinElement>();
        element.Name = "Red";
        element.SkinnedMeshRenderer = body;
        element.Mesh = new Mesh();
        var character = new GameObject("Character").AddComponent<CharacterSkinController>();
        JsonUtility.FromJsonOverwrite("{\"_skinContainers\": [{\"SkinType\": 1}]}", character);
        var containers = (System.Collections.IList)Field(typeof(CharacterSkinController), "_skinContainers").GetValue(character);
        object container = containers[0];
        Set(container, "Renderer", body);
        containers[0] = container;
        var changes = new List<ISkinReward>();
        store.OnChangeUsedSkin += changes.Add;
        try
        {
            Assert.Equal("basic", store.UsedSkin);
            Assert.Same(red, store.GetProgressSkin());
            red.Collect(new SkinValue(1, SkinGetType.Ads));
            red.Collect(new SkinValue(1, SkinGetType.Ads));
            red.Use();
            Assert.Equal(SkinState.Locked, red.CurrentSkinState);
            Assert.False(red.IsProgressCompleted(SkinGetType.Ads));
            red.Collect(new SkinValue(1, SkinGetType.Ads));
            red.Use();
        }
        finally
        {
            store.OnChangeUsedSkin -= changes.Add;
        }

        Assert.Equal(new ISkinReward[] { red }, changes);
        Assert.Equal(SkinState.Used, red.CurrentSkinState);
        Assert.Equal(SkinState.Unlocked, basic.CurrentSkinState);
        Assert.True(body.enabled);
        Assert.Same(element.Mesh, body.sharedMesh);
        store.LoadData();
        Assert.Equal("red", store.UsedSkin);
        Assert.True(store.HasResource(new SkinValue("red")));
        Assert.Equal(3f, store.GetSkinProgressInfo(new SkinValue(0, SkinGetType.Ads) { SkinId = "red" }).Value);
    }

    [Fact]
    public void UnlockRandomTakesALockedSkinAndTheConnectorResetsToTheDefault()
    {
        DefaultSkinReward basic = Skin("basic", "Basic"), blue = Skin("blue", "Blue");
        DefaultSkinResourceHandler store = Store(basic, blue);
        Assert.Equal(new RewardSO[] { blue }, store.NotPurchasedSkins);

        store.UnlockRandom();
        Assert.Empty(store.NotPurchasedSkins);
        store.UnlockRandom();
        blue.Use();
        Assert.Equal("blue", store.UsedSkin);

        var connector = new GameObject("Connector").AddComponent<SkinsResourcesHandlerConnector>();
        Set(store, "_mainConnector", connector);
        store.Initialize();
        connector.ResetToDefault();
        Assert.True(store.IsUseDefaultSkin);
    }

    [Fact]
    public void ShopButtonBuysWithEnoughMoneyRefusesWithoutAndThenPutsTheSkinOn()
    {
        DefaultSkinReward basic = Skin("basic", "Basic"), green = Skin("green", "Green");
        DefaultSkinResourceHandler store = Store(basic, green);
        MainMoneyHandler money = CurrencyTests.Money(0);
        DefaultSkinShopButton button = UnityEngine.Object.Instantiate(Resources.Load<DefaultSkinShopButton>("Prefabs/ShopButton"));
        Set(button, "_switchableUiBackground", new GameObject("Background").AddComponent<SwitchableUiImageElement>());
        Set(button, "_skinImageActivitySwitcher", new GameObject("Image").AddComponent<SwitchableUiImageElement>());
        var unlocked = new List<ShopButtonBase<DefaultSkinResourceHandler, RendererSkinInfo>>();
        button.OnUnlockSkin += (b, impact, sound) => unlocked.Add(b);
        button.Initialize(green);
        var actionButton = (UnityEngine.UI.Button)Field(button.GetType(), "_actionButton").GetValue(button);
        var panel = (ShopButtonInfoPanelBase)Field(button.GetType(), "_infoPanel").GetValue(button);
        var price = (UnityEngine.UI.Text)Field(panel.GetType(), "_textPrice").GetValue(panel);
        Assert.Equal("1", price.text);

        actionButton.onClick.Invoke();
        Assert.Equal(SkinState.Locked, green.CurrentSkinState);
        money.AddResource(5);
        actionButton.onClick.Invoke();
        Assert.Equal(SkinState.Unlocked, green.CurrentSkinState);
        Assert.Equal(4, money.Balance);
        Assert.Equal(new[] { button }, unlocked);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Contains("green", File.ReadAllText(Path.Combine(DataPath, "SkinsData.es3")));
        actionButton.onClick.Invoke();
        Assert.Equal("green", store.UsedSkin);
    }

    [Fact]
    public void SelectedObjectSkinIsPutOnEachAttachPointAndBonesAreRemappedByName()
    {
        var controller = new GameObject("Character").AddComponent<CharacterObjectsSkinController>();
        JsonUtility.FromJsonOverwrite("{\"_skinContainers\": [{\"SkinType\": 2}]}", controller);
        var container = ((System.Collections.IList)Field(typeof(CharacterObjectsSkinController), "_skinContainers").GetValue(controller))[0];
        Transform left = new GameObject("Left").transform, right = new GameObject("Right").transform;
        Set(container, "SkinPoint", new List<Transform> { left, right });
        var hat = new ObjectSkinInfo { SkinType = SkinType.Hat, SkinElements = new List<ObjectSkinElement> { new ObjectSkinElement { Type = SkinType.Hat, SkinPrefab = new GameObject("Hat") } } };

        SkinsManager.Instance.SelectSkin("Hats", hat);
        SkinsManager.Instance.RefreshAll();
        EngineLoop.RunFrame();

        Assert.Equal(1, left.childCount);
        Assert.Equal(1, right.childCount);
        Transform skeleton = new GameObject("Skeleton").transform, spine = new GameObject("Spine").transform;
        spine.SetParent(skeleton);
        var origin = new GameObject("Origin").AddComponent<SkinnedMeshRenderer>();
        origin.bones = new[] { new GameObject("Spine").transform };
        var target = new GameObject("Target").AddComponent<SkinnedMeshRenderer>();
        target.ReplaceBones(origin, new Dictionary<string, Transform> { ["Spine"] = spine });
        Assert.Same(spine, target.bones[0]);
        Assert.Contains(spine, skeleton.GetBonesRecursive());
    }
}

public class ShopStateTests : EngineTest
{
    [Fact]
    public void ShopStateShowsTheCharactersAndGivesTheSelectedOneTheGunLeavingItHidesThem()
    {
        DefaultSkinReward basic = SkinTests.Skin("basic", "Basic"), red = SkinTests.Skin("red", "Red");
        DefaultSkinResourceHandler store = SkinTests.Store(basic, red);
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(1f);
        var characters = new[] { basic, red }.Select(skin =>
        {
            CharacterBase character = new GameObject(skin.Id).AddComponent<CharacterBase>();
            Set(character, "_hideRootTarget", new GameObject("Body"));
            Set(character, "_mainTransform", character.transform);
            character.DefaultSkin = skin;
            return character;
        }).ToArray();
        var entity = UnityEngine.Object.FindObjectOfType<ShopGameStateEntity>();
        Set(entity, "_characters", characters);
        GameObject Root(CharacterBase c) => (GameObject)SkinTests.Field(typeof(CharacterBase), "_hideRootTarget").GetValue(c);
        string Gun(CharacterBase c) => c.MainTransform.GetComponentInChildren<WeaponBase>()?.name;

        GameManager.Instance.SwitchGameState(GameState.Shop);
        EngineLoop.RunFrame();
        Assert.All(characters, c => Assert.True(Root(c).activeSelf));
        Assert.Equal(new[] { "Punch", null }, characters.Select(Gun));
        Assert.Equal(1, entity.GetComponent<iTweenEvent>().PlayCount);
        store.Use("red");
        EngineLoop.RunFrame();
        Assert.Equal(new[] { null, "Punch" }, characters.Select(Gun));

        GameManager.Instance.SwitchGameState(GameState.Menu);
        EngineLoop.RunFrame();
        Assert.All(characters, c => Assert.False(Root(c).activeSelf));
        Assert.All(characters, c => Assert.Null(Gun(c)));
        store.Use("basic");
        EngineLoop.RunFrame();
        Assert.All(characters, c => Assert.Null(Gun(c)));
    }

    [Fact]
    public void MenuShopTabOpensTheShopOnTheDefaultSkinHandlersSkinsAndCloseGoesBackToTheMenu()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunSeconds(1f);
        MenuScreen menu = ScreensManager.Instance.GetScreen<MenuScreen>();

        Assert.True(UnityEngine.EventSystems.EventSystem.Click(menu.GetComponentInChildren<ChangeGameStateButton>().GetComponentInChildren<UnityEngine.UI.Button>().gameObject));

        ShopScreenBase shop = ScreensManager.Instance.GetScreen<ShopScreenBase>();
        Assert.Equal(GameState.Shop, GameManager.Instance.GameState);
        Assert.True(shop.IsActive && !menu.IsActive);
        Assert.Equal(DefaultSkinResourceHandler.Instance.AvailableSkins.Select(x => x.Id), shop.CurrentSection.GetComponentsInChildren<DefaultSkinShopButton>().Select(x => x.Skin.Id));

        Assert.True(UnityEngine.EventSystems.EventSystem.Click(((UnityEngine.UI.Button)SkinTests.Field(typeof(ShopScreenBase), "_closeButton").GetValue(shop)).gameObject));
        Assert.True(menu.IsActive && !shop.IsActive);
    }
}
