/*
 * Shows one daily mission: target text, progress text, fill bar, completion state and reward, all
 * redrawn by Refresh. Create binds a mission and subscribes to its OnMissionProgressChanged, so
 * every progress change triggers a redraw. OnEnable and OnDisable add and remove that subscription
 * and the button listeners as the object is toggled. The claim button pays out through
 * RewardPlayer and raises OnMissionClaimed on success. The skip button plays a video and skips the
 * mission only if the video finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DailyMissions.Example
{
    public class DailyMissionExampleUiElement : MonoBehaviour
    {
        public event Action<DailyMissionExampleUiElement> OnMissionClaimed;

        [SerializeField] private Text missionTargetText;
        [SerializeField] private Text missionProgressText;
        [SerializeField] private Image missionProgressBar;
        [SerializeField] private Button claimButton;
        [SerializeField] private GameObjectsSwitcher completeElementsSwitcher;


        [SerializeField] private Button skipButton;

        [SerializeField] private RewardUIElement rewardElement;

        /// <summary>
        /// Null until Create runs. OnEnable and Unsubscribe check for null, but Refresh and the
        /// click handlers do not, so Create must run before them.
        /// </summary>
        private DailyMissionBase currentMissionBase;

        public DailyMissionBase Mission => currentMissionBase;

        private void OnEnable()
        {
            if (currentMissionBase != null)
            {
                currentMissionBase.OnMissionProgressChanged += CurrentMissionBaseOnOnMissionProgressChanged;
            }

            claimButton.onClick.AddListener(ClaimButtonOnclick);
            skipButton.onClick.AddListener(SkipButtonOnclick);
        }

        private void OnDisable()
        {
            claimButton.onClick.RemoveListener(ClaimButtonOnclick);
            skipButton.onClick.RemoveListener(SkipButtonOnclick);
            Unsubscribe();
        }

        public void Create(DailyMissionBase missionBase)
        {
            // Dropping the old mission's handler first matters when a pooled element is rebound;
            // otherwise the previous mission would keep redrawing this element.
            Unsubscribe();
            currentMissionBase = missionBase;
            currentMissionBase.OnMissionProgressChanged += CurrentMissionBaseOnOnMissionProgressChanged;
            missionTargetText.text = $"{currentMissionBase.TargetValue} {currentMissionBase.ActionName}";
            Refresh();
        }

        public void Refresh()
        {
            var isComplete = currentMissionBase.IsCompleted;
            missionProgressText.text = currentMissionBase.CurrentProgressText;
            // The float division keeps it fractional: 3 of 10 fills 0.3.
            missionProgressBar.fillAmount = currentMissionBase.CurrentProgress;
            completeElementsSwitcher.Switch(isComplete);
            skipButton.gameObject.SetActive(!isComplete);

            // The claim button and reward are only updated once the mission is complete; before
            // that they keep whatever state they last had.
            if (isComplete)
            {
                claimButton.interactable = !currentMissionBase.Rewarded;
                rewardElement.Initialize(currentMissionBase.RewardElement);
            }
        }

        protected virtual void ClaimButtonOnclick()
        {
            // Disabled before paying out so a second click can't claim twice. If RewardPlayer
            // returns false, the button stays off until a Refresh sets it from Rewarded.
            claimButton.interactable = false;

            if (currentMissionBase.RewardPlayer())
            {
                OnMissionClaimed?.Invoke(this);
                // Runs after the claim event's handlers, so later progress changes on the claimed
                // mission no longer redraw this element.
                Unsubscribe();
            }
        }

        private void Unsubscribe()
        {
            if (currentMissionBase != null)
            {
                currentMissionBase.OnMissionProgressChanged -= CurrentMissionBaseOnOnMissionProgressChanged;
            }
        }

        private void SkipButtonOnclick()
        {
            // The callback reports whether the video finished, and only then is the mission
            // skipped. A failed or closed video leaves the mission unchanged.
            AdvertisementManager.Instance.ShowVideo(isSuccess =>
            {
                if (isSuccess)
                {
                    currentMissionBase.SkipMission();
                }
            }, "blaze_game_dailyTask");
        }

        private void CurrentMissionBaseOnOnMissionProgressChanged()
        {
            Refresh();
        }
    }
}
