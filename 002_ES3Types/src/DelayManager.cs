/*
 * Runs callbacks later by starting coroutines on this singleton: after a number of frames, at the
 * end of the frame, after scaled or unscaled seconds, or after any yield instruction. The methods
 * that return a Coroutine hand back its handle, so callers can cancel the callback with
 * StopExecuter before it fires.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class DelayManager : SingletonMonoBehaviour<DelayManager>
{
    public Coroutine ExecuteInOneFrame(Action callback) => StartCoroutine(FramesCoroutine(1, callback));

    public Coroutine ExecuteInEndOfFrame(Action callback) => StartCoroutine(DelayedCoroutine(new WaitForEndOfFrame(), callback));

    public Coroutine ExecuteInTime(float timeDelay, Action callback) => StartCoroutine(DelayedCoroutine(new WaitForSeconds(timeDelay), callback));

    public Coroutine ExecuteInNFrames(int framesCount, Action callback) => StartCoroutine(FramesCoroutine(framesCount, callback));

    public Coroutine ExecuteInTimeUnscaled(float timeDelay, Action callback) =>
        StartCoroutine(CustomDelayedCoroutine(new WaitForSecondsRealtime(timeDelay), callback));

    /// <summary>
    /// A null check lets callers pass a handle that was never started or was already cleared.
    /// </summary>
    public void StopExecuter(Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    public void ExecuteRoutine(IEnumerator routine)
    {
        StartCoroutine(routine);
    }

    /// <summary>
    /// With a null callback this only waits and does nothing afterwards.
    /// </summary>
    public void ExecuteRoutine(YieldInstruction routine, Action callback = null)
    {
        StartCoroutine(DelayedCoroutine(routine, callback));
    }

    public void ExecuteCustomRoutine(CustomYieldInstruction routine, Action callback = null)
    {
        StartCoroutine(CustomDelayedCoroutine(routine, callback));
    }

    public IEnumerator DelayedCoroutine(YieldInstruction delay, Action callback)
    {
        yield return delay;
        callback?.Invoke();
    }

    public IEnumerator CustomDelayedCoroutine(CustomYieldInstruction delay, Action callback)
    {
        yield return delay;
        callback?.Invoke();
    }

    /// <summary>
    /// With framesCount 1 the loop yields once, so the callback runs on the next frame. With 0 or
    /// less it runs at once, inside the StartCoroutine call.
    /// </summary>
    private IEnumerator FramesCoroutine(int framesCount, Action callback)
    {
        for (int i = 0; i < framesCount; i++)
        {
            yield return null;
        }

        callback?.Invoke();
    }
}
