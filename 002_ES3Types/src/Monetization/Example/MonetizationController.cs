namespace Monetization.Example
{
    public class MonetizationController : SingletonMonoBehaviour<MonetizationController>
    {
        public void Awake()
        {
            // Keeps this controller alive across scene loads, so screens in later scenes still
            // reach it through Instance.
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Each call opens one example screen through ScreensManager; the chest room is a popup that
        /// opens only when the player holds the keys it costs.
        /// </summary>
        public void ShowDailyMissions() => ScreensManager.Instance.ShowScreen<DailyMissions.Example.DailyMissionExampleUi>();
        public void ShowIdleScreen() => ScreensManager.Instance.ShowScreen<IdleMainExampleUi>();
        public void ShowChestRoom()
        {
            if (ChestRoomManager.Instance.CanShowScreen) ScreensManager.Instance.ShowPopup<ExampleChestRoomScreen>();
        }
        public void ShowChooseReward() => ScreensManager.Instance.ShowScreen<ExampleChooseRewardScreen>();
        public void ShowProgressSkin() => ScreensManager.Instance.ShowScreen<ExampleProgressScreen>();
        public void ShowRewards() => ScreensManager.Instance.ShowScreen<ExampleRewardUi>();
        public void ShowPrivacy() => ScreensManager.Instance.ShowScreen<ExamplePrivacyPolicyUI>();
    }
}
