/*
 * Lists the daily missions held by DailyMissionManager, one UI element each, built from
 * missionPrefab under missionsRoot. Create draws every mission already in ActiveMissions and
 * subscribes to OnNewMissionAdded. Each later mission then also goes through AddNewMission, which
 * first hides elements whose mission has left ActiveMissions and then binds an element to the new
 * one. Show and Hide redraw the elements from their missions. A successful claim on an element
 * refreshes it and detaches the screen's claim handler from it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DailyMissions.Example
{
    public class DailyMissionExampleUi : MonetizationBaseScreen
    {
        [SerializeField] private DailyMissionExampleUiElement missionPrefab;
        [SerializeField] private Transform missionsRoot;

        /// <summary>
        /// Element pool for this screen. The shown code never removes entries; elements of stale
        /// missions are deactivated instead.
        /// </summary>
        private List<DailyMissionExampleUiElement> createdMissions = new List<DailyMissionExampleUiElement>();

        public override void Create()
        {
            base.Create();

            // Subscribed in Create rather than Show, so missions added while the screen is hidden
            // still get an element; the missions already rolled get theirs now.
            DailyMissionManager.Instance.OnNewMissionAdded += DailyMissionManagerOnNewMissionAdded;
            foreach (var mission in DailyMissionManager.Instance.ActiveMissions.Values)
                AddNewMission(mission);
        }

        public override void Show()
        {
            base.Show();

            // Elements may show stale progress after time off screen, so each one is redrawn from
            // its bound mission.
            createdMissions.BusyElementsCount(mission => mission.Refresh());
        }

        public override void Hide(ScreenBaseHideInfo data = null)
        {
            base.Hide(data);

            createdMissions.BusyElementsCount(mission => mission.Refresh());
        }

        private void AddNewMission(DailyMissionBase missionBase)
        {
            // Elements of missions no longer active (a claim rolls a new set) are freed first.
            createdMissions.BusyElementsCount(element =>
            {
                if (!DailyMissionManager.Instance.ActiveMissions.ContainsValue(element.Mission))
                    element.gameObject.SetActive(false);
            });

            // The element is then bound by its Create, which also drops any subscription it held
            // to an earlier mission.
            var missionElement = createdMissions.GetFreeElementOrCreate(missionPrefab, missionsRoot);
            missionElement.Create(missionBase);
            // Paired with the removal in MissionUiElementOnOnMissionClaimed, which runs only once
            // the element's claim pays out.
            missionElement.OnMissionClaimed += MissionUiElementOnOnMissionClaimed;
        }

        private void DailyMissionManagerOnNewMissionAdded(DailyMissionBase newMission)
        {
            AddNewMission(newMission);
        }

        private void MissionUiElementOnOnMissionClaimed(DailyMissionExampleUiElement claimedMission)
        {
            // This runs inside the element's OnMissionClaimed invoke, before the element
            // unsubscribes from its mission. That makes this Refresh the last redraw that comes
            // from the claim.
            claimedMission.OnMissionClaimed -= MissionUiElementOnOnMissionClaimed;
            claimedMission.Refresh();
        }
    }
}
