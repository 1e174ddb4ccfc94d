using System.Collections.Generic;
using UnityEngine;

namespace DailyMissions.Example
{
    public class DailyMissionExampleUi : MonetizationBaseScreen
    {
        [SerializeField] private DailyMissionExampleUiElement missionPrefab;
        [SerializeField] private Transform missionsRoot;

        private List<DailyMissionExampleUiElement> createdMissions;

        public override void Create()
        {
            base.Create();

            // Subscribed in Create rather than Show, so missions added while the screen is hidden
            // still get an element.
            DailyMissionManager.OnNewMissionAdded += DailyMissionManagerOnNewMissionAdded;
        }

        public override void Show()
        {
            base.Show();

            // Elements miss progress events while disabled because OnDisable unsubscribes, so they
            // re-read their mission here.
            createdMissions.BusyElementsCount(mission => mission.Refresh());
        }

        public override void Hide(ScreenBaseHideInfo data = null)
        {
            base.Hide(data);

            createdMissions.BusyElementsCount(mission => mission.Refresh());
        }

        private void AddNewMission(DailyMissionBase missionBase)
        {
            var mission = createdMissions.GetFreeElementOrCreate(missionPrefab, missionsRoot);
            mission.Create(missionBase);
            mission.OnMissionClaimed += MissionUiElementOnOnMissionClaimed;
        }

        private void DailyMissionManagerOnNewMissionAdded(DailyMissionBase newMission)
        {
            AddNewMission(newMission);
        }

        /// <summary>
        /// Runs at most once per claim subscription because it removes itself, then refreshes so
        /// the claim button follows Rewarded.
        /// </summary>
        private void MissionUiElementOnOnMissionClaimed(DailyMissionExampleUiElement claimedMission)
        {
            claimedMission.OnMissionClaimed -= MissionUiElementOnOnMissionClaimed;
            claimedMission.Refresh();
        }
    }
}
