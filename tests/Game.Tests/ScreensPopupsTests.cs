using System;
using System.Linq;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensPopupsTests : RewardsTest
{
    // Taps the screen's own button of that name, as the host does.
    private static bool Tap(Component screen, string button) =>
        EventSystem.Click(screen.GetComponentsInChildren<Button>(true).First(b => b.name == button).gameObject);

    private static void Close(PopupBase popup)
    {
        Assert.True(popup.IsActive);
        Assert.True(Tap(popup, "closeButtons"));
        EngineLoop.RunFrame();
        Assert.True(popup == null);
    }

    [Fact]
    public void PopupsOpenAgainAfterClosingExactTypeFirstAndNeverTheBlocker()
    {
        StartGame(1);
        ScreensManager screens = ScreensManager.Instance;
        RateManager rate = RateManager.Instance;
        for (int i = 0; i < 2; i++)
        {
            rate.LastShowedRateDate = DateTime.Now.AddHours(-25);
            rate.TryShowRatePopup();
            Close(screens.GetScreen<RatePopup>());

            var info = new RewardPopupShowInfo { mainReward = Resources.Load<RewardSO>("Rewards/MainMoney100") };
            Close(Assert.IsType<RewardPopupTwoButtons>(screens.ShowPopup<RewardPopupBase>(info)));
            Close(Assert.IsType<PopupBase>(screens.ShowPopup<PopupBase>()));
        }
        Assert.Equal(2, rate.ShowsCount);
    }
}
