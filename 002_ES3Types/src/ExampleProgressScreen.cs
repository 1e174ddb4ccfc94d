/*
 * Wires a progress controller to two buttons: one advances progress and sends a step analytics
 * event, the other resets it, and reaching the end sends a reward event. Show re-runs the
 * controller's Create so its display matches the stored count.
 */
using System.Collections.Generic;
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
        // Removing before adding keeps a single subscription when Create runs again.
        progressController.OnProgressReached -= SendRewardTakenEvent;
        progressController.OnProgressReached += SendRewardTakenEvent;
        increaseCounter.onClick.RemoveAllListeners();
        increaseCounter.onClick.AddListener(() => progressController.RefreshProgress());
        // This is added after the advance listener, so the step sent is the count after
        // incrementing.
        increaseCounter.onClick.AddListener(SendProgressStepEvent);
        resetCounter.onClick.RemoveAllListeners();
        resetCounter.onClick.AddListener(() => progressController.ForceResetProgress());
    }

    public override void Show()
    {
        progressController.Create();
        base.Show();
    }

    private void SendProgressStepEvent()
    {
        // Reads the PlayerPrefs key that ExampleProgressController stores its count under.
        AnalyticsManager.Instance.SendEvent("progress_controller_step_state", new Dictionary<string, object> { { "progress_controller", ExampleProgressCounterKey }, { "step", PlayerPrefs.GetInt("HealCount") } });
    }

    private void SendRewardTakenEvent()
    {
        AnalyticsManager.Instance.SendEvent("progress_bar_reward_taken", new Dictionary<string, object> { { "progress_controller", ExampleProgressCounterKey } });
    }
}
