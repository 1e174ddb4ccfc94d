using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensTests : EngineTest
{
    private static ScreensManager StartGame()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineLoop.RunFrames(3);
        return ScreensManager.Instance;
    }

    private static bool Visible(ScreenBase screen) => screen.GetComponentInChildren<Canvas>(true).enabled;

    [Fact]
    public void StartShowsTheMenuAndStartOpensTheGameScreen()
    {
        ScreensManager screens = StartGame();
        MenuScreen menu = screens.GetCurrentScreen<MenuScreen>();
        Assert.NotNull(menu);
        Assert.True(menu.IsActive && Visible(menu));
        Assert.False(Visible(screens.GetScreen<GameScreen>()));

        Assert.True(EventSystem.Click(GameObject.Find("startButton")));

        GameScreen game = screens.GetCurrentScreen<GameScreen>();
        Assert.NotNull(game);
        Assert.True(Visible(game));
        Assert.False(menu.IsActive || Visible(menu));
        Assert.False(EventSystem.Click(GameObject.Find("startButton")));
    }
}
