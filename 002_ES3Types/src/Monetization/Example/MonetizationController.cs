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
        /// Each string must match a screen name known to NfpsUiController. Every call passes true
        /// as the second argument.
        /// </summary>
        public void ShowDailyMissions() => NfpsUiController.Instance.Show("DailyMissions", true);
        public void ShowIdleScreen() => NfpsUiController.Instance.Show("IdleScreen", true);
        public void ShowChestRoom() => NfpsUiController.Instance.Show("ChestRoom", true);
        public void ShowChooseReward() => NfpsUiController.Instance.Show("ChooseReward", true);
        public void ShowProgressSkin() => NfpsUiController.Instance.Show("ProgressSkin", true);
        public void ShowRewards() => NfpsUiController.Instance.Show("Rewards", true);
        public void ShowPrivacy() => NfpsUiController.Instance.Show("Privacy", true);
    }
}
