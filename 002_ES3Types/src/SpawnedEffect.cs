/*
 * A handle to one pooled effect that schedules or performs its return to the pool. A negative
 * delay or shouldStopEffect returns the effect at once. Otherwise a scaled or unscaled
 * DelayManager timer does it, and a new delay replaces any pending one. _isDestroyed lets the
 * return happen only once and turns later destroy and cancel calls into no-ops.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class SpawnedEffect
{
    public ParticleSystem Effect;
    
    private ParticleContainer _particleContainer;
    private Coroutine _destroyCoroutine;
    private EffectSpawnInfo _spawnInfo;
    private bool _isDestroyed;

    public ParticleContainer ParticleContainer => _particleContainer;

    public void DestroyEffectImmediate(bool shouldStopEffect = false)
    {
        DestroyEffect(-1f, shouldStopEffect);
    }

    public void DestroyEffect(bool shouldStopEffect = false)
    {
        DestroyEffect(0f, shouldStopEffect);
    }

    public void DestroyEffect(float delay, bool shouldStopEffect = false)
    {
        // For example, DestroyEffect(2f) schedules the return, while DestroyEffect(2f, true)
        // ignores the delay and returns the effect now.
        if (delay >= 0 && !shouldStopEffect)
        {
            DestroyWithDelay(delay);
            return;
        }

        FinishDestroy();
    }

    public void DestroyWithDelay(float delay)
    {
        if(_isDestroyed) return;

        // Stopping the pending timer restarts the countdown from the new delay.
        if (_destroyCoroutine != null)
        {
            DelayManager.Instance.StopExecuter(_destroyCoroutine);
        }
        
        // Without spawn info the delay runs in scaled time.
        _destroyCoroutine = _spawnInfo != null && _spawnInfo.IsUnscaled
            ? DelayManager.Instance.ExecuteInTimeUnscaled(delay, FinishDestroy)
            : DelayManager.Instance.ExecuteInTime(delay, FinishDestroy);
    }

    public void CancelDestroy()
    {
        if(_isDestroyed) return;
        
        // Cancelling leaves the effect alive, and a later destroy call can schedule it again.
        DelayManager.Instance.StopExecuter(_destroyCoroutine);
    }

    public void SaveEffect(ParticleSystem sourceEffect, ParticleContainer container = null, EffectSpawnInfo spawnInfo = null)
    {
        _particleContainer = container;
        _spawnInfo = spawnInfo;

        // An Effect that is already set is kept, while the container and spawn info are always
        // replaced.
        if (Effect == null)
        {
            Effect = sourceEffect;
        }
    }

    private void FinishDestroy()
    {
        // The effect goes back to its pool once.
        if (_isDestroyed) return;
        _isDestroyed = true;
        
        // The pool is found through the spawn info's PoolInitInfo, so SaveEffect must have been
        // given spawn info.
        ParticlePool pool = ParticlePool.GetInstance(_spawnInfo.PoolInitInfo);
        pool.EnqueueParticle(ParticleContainer);
    }
}
