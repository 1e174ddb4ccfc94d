/*
 * Checks the currency HUD that appears after the game screen is shown and hidden: its balance
 * texts, the count-up animation and the coin fly and bounce animation. ShowHud sets both balances
 * straight into the handlers' private fields and registers a TestEnded hook that puts the old
 * balances back, because the handlers are shared instances. Tests that swap fields on the HUD's
 * children restore them the same way.
 */
using System.Collections.Generic;
using System.Reflection;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UniversalScreenTests : EngineTest
{
    /// <summary>
    /// A stub whose On field holds the last value SwitchActivity received.
    /// </summary>
    private class Key : SwitchableUiElementBase
    {
        public bool On;
        public override void SwitchActivity(bool isActive) => On = isActive;
    }

    /// <summary>
    /// Reads the HUD's private list of currency entries; index 0 is the main money and index 1 the
    /// keys.
    /// </summary>
    private static List<CustomCurrencyAnimateInfo> Infos(CommonUniversalScreen hud) => (List<CustomCurrencyAnimateInfo>)typeof(CommonUniversalScreen)
        .GetField("currencyAnimateInfos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hud);

    /// <summary>The game's universal screen, shown by ScreensManager when the game screen hides.</summary>
    private CommonUniversalScreen ShowHud(int money, int keys)
    {
        MainMoneyHandler main = MainMoneyHandler.Instance;
        KeysCurrencyHandler keysHandler = KeysCurrencyHandler.Instance;
        // Balances are saved before StartGame, so the restore hook gives back what the test found.
        int mainBefore = main.Balance, keysBefore = keysHandler.Balance;
        TestEnded += () => { Set(main, "_balance", mainBefore); Set(keysHandler, "_balance", keysBefore); };
        StartGame();
        Set(main, "_balance", money);
        Set(keysHandler, "_balance", keys);
        ScreensManager.Instance.ShowScreen<GameScreen>();
        ScreensManager.Instance.HideScreen<GameScreen>();
        return ScreensManager.Instance.GetCurrentScreen<CommonUniversalScreen>();
    }

    [Fact]
    public void UniversalScreenShowsBothBalancesAndEachCounterCountsUpToItsOwnCurrency()
    {
        var hud = ShowHud(7, 0);
        var key = new GameObject("Key").AddComponent<Key>();
        KeysRow row = hud.GetComponentInChildren<KeysRow>(true);
        // The row's elements are restored to empty on test end, since the HUD outlives this test.
        TestEnded += () => Set(row, "_switchableKeysElements", new SwitchableUiElementBase[0]);
        Set(row, "_switchableKeysElements", new SwitchableUiElementBase[] { key });
        Text main = Infos(hud)[0].CurrencyText, keys = Infos(hud)[1].CurrencyText;
        Assert.Equal(("7", "0"), (main.text, keys.text));

        MainMoneyHandler.Instance.AddResource(5);
        EngineLoop.RunSeconds(0.2f);
        // From 7, adding 5 reads between 8 and 11 after 0.2 s, showing a count-up rather than a
        // jump to 12.
        Assert.InRange(int.Parse(main.text), 8, 11);
        EngineLoop.RunSeconds(0.4f);
        KeysCurrencyHandler.Instance.AddResource(1);
        EngineLoop.RunSeconds(0.6f);

        Assert.Equal(("12", "1"), (main.text, keys.text));
        // A key balance of 1 switches the key element on.
        Assert.True(key.On);
    }

    [Fact]
    public void CoinsFlyFromASpawnPointToNearTheEndPointThenThePanelBouncesAndSwitchesOff()
    {
        var hud = ShowHud(0, 0);
        var coins = hud.GetComponentInChildren<CurrencyAnimationController>();
        var spawn = new GameObject("spawn").transform;
        spawn.position = new Vector3(-50, 0, 0);
        var end = new GameObject("end").transform;
        end.position = new Vector3(100, 0, 0);
        // Min and Max of 2 give exactly two coins; an end point at x = 100 with radius 1 puts the
        // target between 99 and 101.
        var info = new CurrencyAnimationSpawnInfo { CurrencyCount = new MinMaxFloat { Min = 2, Max = 2 }, SpawnPoints = new List<Transform> { spawn },
            EndPoint = end, EndPointRadius = new Vector3(1, 0, 0), ObjectsOnDestroy = new List<GameObject>() };
        int done = 0;

        hud.PlayCurrencyAnimation("MainMoneyHandler", info, () => done++);
        EngineLoop.RunFrames(2);
        Assert.Equal(spawn.position, coins.SpawnCurrencyRoot.position);
        Assert.Equal(2, coins.SpawnCurrencyRoot.childCount);
        Assert.InRange(coins.TargetCurrencyPoint.position.x, 99, 101);
        // The animation adds the controller's object and the target point's object to
        // ObjectsOnDestroy.
        Assert.Equal(new[] { coins.gameObject, coins.TargetCurrencyPoint.gameObject }, info.ObjectsOnDestroy);
        EngineLoop.RunSeconds(2);
        // After 2 s the done callback has run once and no coins are left.
        Assert.Equal((1, 0), (done, coins.SpawnCurrencyRoot.childCount));

        hud.BounceCurrency("MainMoneyHandler", spawn);
        // The bounce puts the panel at the given point and scales it to 1.2; after switching off,
        // the scale is back to one.
        Assert.Equal((spawn.position, 1.2f), (coins.transform.position, coins.transform.localScale.x));
        EngineLoop.RunSeconds(0.3f);
        hud.SwitchPanelActivity("MainMoneyHandler", false);
        Assert.Equal((Vector3.one, false), (coins.transform.localScale, coins.gameObject.activeSelf));
    }
}
