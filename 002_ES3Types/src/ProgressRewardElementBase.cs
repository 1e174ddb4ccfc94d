/*
 * Tracks whether a reward element is completed, toggles a GameObjectsSwitcher to match, and grants
 * the reward only on a change from known-uncompleted to completed. Create resets the state to
 * unknown. After that, RefreshCompleteState and RefreshActiveState move the state while
 * SwitchCompletion keeps the field and the switcher in step. The context-menu entries set the
 * state directly and never grant a reward.
 */
using DG.Tweening;
using UnityEngine;

public class ProgressRewardElementBase : MonoBehaviour {
  [SerializeField]
  private GameObjectsSwitcher completeSwitcher;

  /// <summary>
  /// Unknown (null) after Create, so the first refresh only shows the state; a later change to
  /// completed grants the reward.
  /// </summary>
  private bool? isCompleted;

  public void Create() {
    isCompleted = null;
  }

  public void RefreshCompleteState() {
    // Does nothing when already completed; from unknown it calls Complete(false), and from false
    // it calls Complete(true), so the reward fires once per false-to-true change.
    if (isCompleted != true) {
      Complete(isCompleted == false);
    }
  }

  public void RefreshActiveState() {
    // Runs for both unknown and completed, so an unknown state is settled as uncompleted.
    if (isCompleted != false) {
      UnComplete();
    }
  }

  public void Complete(bool shouldGetReward = false) {
    SwitchCompletion(true);

    if (shouldGetReward) {
      this.GetReward();
    }
  }

  public void UnComplete() {
    SwitchCompletion(false);
  }

  public virtual void GetReward() {
  }

  private void SwitchCompletion(bool isCompleted) {
    this.isCompleted = isCompleted;
    this.completeSwitcher.Switch(isCompleted);
  }

  [ContextMenu("Completed")]
  private void SetCompleted() {
    SwitchCompletion(true);
  }
  
  [ContextMenu("Uncompleted")]
  private void SetUncompleted() {
    SwitchCompletion(false);
  }
  
  /// <summary>
  /// Leaves the state false rather than unknown, so a following RefreshCompleteState will grant the
  /// reward.
  /// </summary>
  [ContextMenu("Reset")]
  private void ResetCompleted() {
    SwitchCompletion(false);
  }
}
