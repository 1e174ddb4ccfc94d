/*
 * A hub screen whose buttons each open one monetization example through MonetizationController,
 * plus a close button that returns to the menu screen. Listeners are attached in Create after the
 * base setup. Each lambda reads the controller's Instance at click time, so the controller only
 * has to exist by the first click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Monetization.Example
{
    public class MonetizationUiScreen : ScreenBase
    {
        [SerializeField]
        private Button idleButton;
        [SerializeField]
        private Button dailyMissionsButton;
        [SerializeField]
        private Button chestRoomButton;
        [SerializeField]
        private Button chooseRewardButton;
        [SerializeField]
        private Button progressButton;
        [SerializeField]
        private Button rewardsButton;
        [SerializeField]
        private Button policyButton;
        [SerializeField]
        private Button closeButton;

        public override void Create()
        {
            base.Create();
            idleButton.onClick.AddListener(() => MonetizationController.Instance.ShowIdleScreen());
            dailyMissionsButton.onClick.AddListener(() => MonetizationController.Instance.ShowDailyMissions());
            // The chest room may not open, because the controller checks ChestRoomManager first.
            chestRoomButton.onClick.AddListener(() => MonetizationController.Instance.ShowChestRoom());
            chooseRewardButton.onClick.AddListener(() => MonetizationController.Instance.ShowChooseReward());
            progressButton.onClick.AddListener(() => MonetizationController.Instance.ShowProgressSkin());
            rewardsButton.onClick.AddListener(() => MonetizationController.Instance.ShowRewards());
            policyButton.onClick.AddListener(() => MonetizationController.Instance.ShowPrivacy());
            // The hub goes back to the menu, as its example screens go back to it.
            closeButton.onClick.AddListener(() => ScreensManager.Instance.ShowScreen<MenuScreen>());
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void Show()
        {
            base.Show();
        }
    }
}
