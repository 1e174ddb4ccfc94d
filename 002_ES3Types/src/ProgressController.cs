/*
 * Tracks a step count against a row of reward elements: elements at or below an index show
 * complete, the rest show active, and the fill is that index divided by the element count minus
 * one. Subclasses store the count and draw the fill. RefreshProgress advances one step, and the
 * final step raises OnProgressReached and then, depending on the serialized flags, resets,
 * animates to full and resets, or keeps the completed state.
 */
using System;
using UnityEngine;

public abstract class ProgressController : MonoBehaviour
{
    public event Action OnProgressReached;

    [SerializeField]
    protected ProgressRewardElementBase[] progressRewardElementBases;
    [SerializeField]
    private bool shouldResetProgressAfterComplete;
    [SerializeField]
    private bool shouldRefreshProgressAfterComplete;
    [SerializeField]
    private bool shouldUseFakeProgress;

    /// <summary>
    /// Holds the old count at completion, which picks the fill shown before a reset.
    /// </summary>
    private int lastProgressValue;

    protected abstract int CurrentProgress { get; set; }

    public bool IsProgressCompleted
    {
        get
        {
            return this.CurrentProgress >= this.progressRewardElementBases.Length;
        }
    }

    public void Create()
    {
        foreach (ProgressRewardElementBase rewardElementBase in this.progressRewardElementBases)
            rewardElementBase.Create();
        // A count of 0 gives index -1, so every element shows active and ProgressBarController
        // clamps the negative fill to 0.
        this.RefreshProgressElements(this.CurrentProgress - 1);
        this.ApplyProgress(this.CurrentProgress - 1);
    }

    public void RefreshProgress()
    {
        int currentProgress = this.CurrentProgress;
        this.CurrentProgress = currentProgress + 1;
        // The stored count is already incremented, but the test uses the old one. With 5 elements,
        // old counts 0 to 3 animate and old count 4 completes.
        if (currentProgress < this.progressRewardElementBases.Length - 1)
        {
            this.RefreshProgressElements(currentProgress);
            // With an old count of 1 and 5 elements, the new count is 2 and the target is (2-1)/4
            // = 0.25.
            this.ApplyNextValue((float) (this.CurrentProgress - 1) / (float) (this.progressRewardElementBases.Length - 1), () =>
            {
                // After the tween, elements are refreshed and the fill snaps to the tween's value.
                this.RefreshProgressElements(this.CurrentProgress - 1);
                this.ApplyProgress(this.CurrentProgress - 1);
            });
        }
        else
        {
            // The last element completes, and subscribers hear about it before any reset.
            this.lastProgressValue = currentProgress;
            this.RefreshProgressElements(currentProgress);
            Action onProgressReached = this.OnProgressReached;
            if (onProgressReached != null)
                onProgressReached();
            if (this.shouldResetProgressAfterComplete)
            {
                if (this.lastProgressValue >= 0)
                {
                    // With 5 elements, fake progress shows index 3 (fill 0.75); otherwise it shows
                    // the old index, which is 4 (fill 1) at the usual last step.
                    if (this.shouldUseFakeProgress)
                        this.ApplyProgress(this.progressRewardElementBases.Length - 2);
                    else
                        this.ApplyProgress(this.lastProgressValue);
                }
                this.ResetProgress();
            }
            else
            {
                // With neither flag set, the count is left incremented and every element stays
                // complete.
                if (!this.shouldRefreshProgressAfterComplete)
                    return;
                // Count is zeroed before the fill animates to full; after it, progress resets.
                this.CurrentProgress = 0;
                this.ApplyNextValue(1f, () =>
                {
                    this.ResetProgress();
                });
            }
        }
    }

    public void ForceResetProgress() => this.ResetProgress();

    private void ResetProgress()
    {
        this.CurrentProgress = 0;
        this.ApplyProgress(this.CurrentProgress);
        this.RefreshProgressElements(this.CurrentProgress - 1);
    }

    private void RefreshProgressElements(int currentProgress)
    {
        for (int index = 0; index < this.progressRewardElementBases.Length; ++index)
        {
            if (index <= currentProgress)
                this.progressRewardElementBases[index].RefreshCompleteState();
            else
                this.progressRewardElementBases[index].RefreshActiveState();
        }
    }

    /// <summary>
    /// The base method never calls applyCallback, so without an override the follow-up refresh or
    /// reset is skipped.
    /// </summary>
    protected virtual void ApplyNextValue(float nextProgressValue, Action applyCallback)
    {
    }

    /// <summary>
    /// Converts an element index to a fill fraction, as the tween does; 2 of 5 elements gives 0.5.
    /// </summary>
    protected void ApplyProgress(int value)
    {
        this.ApplyProgress((float) value / (float) (this.progressRewardElementBases.Length - 1));
    }

    protected virtual void ApplyProgress(float value)
    {
    }
}
