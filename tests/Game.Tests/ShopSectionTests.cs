using System.Collections.Generic;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopSectionTests : EngineTest
{
    private static T Blank<T>(string name) where T : Component
    {
        T component = UnityEngine.Object.Instantiate(Resources.Load<T>("Prefabs/" + name));
        foreach (string field in new[] { "_switchableUiBackground", "_skinImageActivitySwitcher", "_switchable" })
            if (SkinTests.Field(typeof(T), field, false) != null)
                SkinTests.Set(component, field, new GameObject(field).AddComponent<SwitchableUiImageElement>());
        return component;
    }

    [Fact]
    public void SectionBuildsItsButtonsAndUnlockRandomPaysAndUnlocksALockedSkin()
    {
        DefaultSkinReward basic = SkinTests.Skin("basic", "Basic"), red = SkinTests.Skin("red", "Red"), blue = SkinTests.Skin("blue", "Blue");
        SkinTests.Store(basic, red, blue);
        MainMoneyHandler money = CurrencyTests.Money(60);
        DefaultSkinShopSection section = Blank<DefaultSkinShopSection>("ShopSection");
        var button = Resources.Load<DefaultSkinShopButton>("Prefabs/ShopButton");
        SkinTests.Set(button, "_switchableUiBackground", button.gameObject.AddComponent<SwitchableUiImageElement>());
        SkinTests.Set(button, "_skinImageActivitySwitcher", button.gameObject.AddComponent<SwitchableUiImageElement>());
        SkinTests.Set(button, "_selectionSwither", new GameObjectsSwitcher());
        SkinTests.Set(section, "_shopButtonPrefab", button);
        SkinTests.Set(section, "_shopSubsections", new List<DefaultSkinShopSubsectionInfo> { new DefaultSkinShopSubsectionInfo { SubsectionName = "Hats", SubsectionSkins = new[] { basic, red, blue }, Height = 300 } });
        JsonUtility.FromJsonOverwrite("{\"_searchRandomButtonInfo\": {\"SearchesCount\": 3, \"TimeBetweenSwitch\": 0.1}}", section);
        var selected = new List<ShopSectionBase>();
        section.OnSectionSelectedEvent += selected.Add;
        section.Create();
        section.Show();
        UnlockRandomElementButton unlock = Blank<UnlockRandomElementButton>("UnlockRandom");
        var settings = ScriptableObject.CreateInstance<SpendMainCurrencySettings>();
        settings.name = "UnlockRandomPrice";
        SkinTests.Set(unlock, "_section", section);
        SkinTests.Set(unlock, "_spendSettings", settings);
        unlock.Create();
        unlock.Show();

        Assert.Equal(2, section.LockedButtonsCount);
        Assert.Equal("Hats", section.FirstSubsectionName);
        ((Button)SkinTests.Field(typeof(UnlockRandomElementButton), "button").GetValue(unlock)).onClick.Invoke();
        EngineLoop.RunSeconds(1f);

        Assert.Equal(10, money.Balance);
        Assert.Equal(1, section.LockedButtonsCount);
        Assert.Equal("51", ((Text)SkinTests.Field(typeof(UnlockRandomElementButton), "_unlockRandomText").GetValue(unlock)).text);
        Assert.False(((Button)SkinTests.Field(typeof(UnlockRandomElementButton), "button").GetValue(unlock)).interactable);
        ((Button)SkinTests.Field(typeof(SelectShopSectionButton), "_selectSectionButton").GetValue(SkinTests.Field(section.GetType(), "_selectSectionButton").GetValue(section))).onClick.Invoke();
        Assert.Equal(new ShopSectionBase[] { section }, selected);
        unlock.Hide();
    }
}
