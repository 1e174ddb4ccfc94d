using Belnetor.AnalyticsFramework;
using Belnetor.AnalyticsFramework.EventHandlers;
using UnityEngine;
using UnityEngine.UI;

public class ExampleProgressScreen : MonetizationBaseScreen
{
    public const string ExampleProgressCounterKey = "example_progress_controller";

    [SerializeField]
    private ProgressController progressController;
    [SerializeField]
    private Button increaseCounter;
    [SerializeField]
    private Button resetCounter;

    public override void Create()
    {
        base.Create();
        progressController.Create();
        progressController.OnProgressReached -= SendRewardTakenEvent;
        progressController.OnProgressReached += SendRewardTakenEvent;
        increaseCounter.onClick.RemoveAllListeners();
        // The step event runs after the increment, so it reports the new count.
        increaseCounter.onClick.AddListener(() => progressController.RefreshProgress());
        increaseCounter.onClick.AddListener(SendProgressStepEvent);
        resetCounter.onClick.RemoveAllListeners();
        // Reset bypasses the reward event.
        resetCounter.onClick.AddListener(() => progressController.ForceResetProgress());
    }

    public override void Show()
    {
        // UI is refreshed before the base show so it appears with current values.
        RefreshUi();
        base.Show();
    }

    private void SendProgressStepEvent()
    {
        AnalyticsBase.DataHandler.SendEvent(new ProgressControllerStepStateEvent(ExampleProgressCounterKey, PlayerPrefs.GetInt("HealCount")));
    }

    private void SendRewardTakenEvent()
    {
        AnalyticsBase.DataHandler.SendEvent(new ProgressBarRewardTakenEvent(ExampleProgressCounterKey));
    }
}
