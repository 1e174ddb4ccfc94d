using System;
using System.Collections.Generic;
using System.IO;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using Xunit;

public class CurrencyTests : EngineTest
{
    private MainMoneyHandler Money(int balance)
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
        Assert.Contains("\"MainMoneyBalance\":100", file);
        Assert.Contains("\"KeysBalance\":3", file);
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
        Assert.Same(money.CurrencyData.Sprite, reward.Sprite);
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
