/*
 * Singleton that changes Unity's time scale either at once or as a DOTween tween, scaling the
 * fixed physics step with it so the physics step keeps the same real-time length. Each change
 * first stops any running time tween.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class TimeManager : Singleton<TimeManager> {
    private const float DefaultTimeScale = 1.0f;

    private Tweener _currentTweener;
    /// <summary>
    /// Base physics step taken when the instance is constructed. Example: base 0.02 at scale 0.5
    /// gives 0.01.
    /// </summary>
    private float _fixedDeltaTime = Time.fixedDeltaTime;

    public float CurrentValue => Time.timeScale;
    
    public void SetTimeScale(float newValue) {
        StopAll();
        Set(newValue);
    }
    
    public void SetDefaultImmediate() {
        StopAll();
        Time.timeScale = DefaultTimeScale;
        Time.fixedDeltaTime = _fixedDeltaTime;
    }

    public void SetDefault(float switchDuration, Action callback = null) {
        SetTimeScale(new TimeChangeInfo {
            StartValue = Time.timeScale,
            TargetValue = DefaultTimeScale,
            Duration = switchDuration
        }, callback);
    }
    
    public void SetTimeScaleImmediate(float timeScale) {
        StopAll();
        Time.timeScale = timeScale;
        Time.fixedDeltaTime = _fixedDeltaTime *timeScale;
    }

    public void SetTimeScale(TimeChangeInfo changeInfo, Action callback = null) {
        StopAll();
        // SetUpdate(true) runs the tween on unscaled time, so it still advances when the time
        // scale it changes is near zero.
        _currentTweener = DOTween.To(() => Time.timeScale, Set, changeInfo.TargetValue, changeInfo.Duration).SetUpdate(true);

        if (callback != null) _currentTweener.onComplete += () => callback?.Invoke();
    }

    private void StopAll() {
        _currentTweener?.Kill();
        // Tweens targeted at this manager are killed as well as the stored tweener.
        DOTween.Kill(this);
    }

    private void Set(float scale) {
        Time.timeScale = scale;
        Time.fixedDeltaTime = _fixedDeltaTime * scale;
    }
}
