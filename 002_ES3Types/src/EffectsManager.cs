/*
 * Plays pooled effects. PlayEffect takes a container from the pool for the spawn info and
 * transform, activates and plays the child system chosen by ChildId, and wraps it in a
 * SpawnedEffect that handles its return to the pool. DestroyEffect schedules that return after a
 * zero-second delay, while DestroyPermanently returns the effect immediately.
 */
using UnityEngine;

public class EffectsManager : SingletonMonoBehaviour<EffectsManager>
{
    public Transform DefaultTransform => transform;

    public SpawnedEffect PlayEffect(EffectSpawnInfo info, Transform spawnTransform)
    {
        Debug.AssertFormat(spawnTransform != null, "Spawn transform can not be null");

        ParticlePool pool = ParticlePool.GetInstance(info.PoolInitInfo, spawnTransform);
        ParticleContainer particleContainer = pool.DequeueParticle();
        // ChildId indexes the container's Particles array and must be within its length.
        ParticleSystem effect = particleContainer.Particles[info.ChildId];

        effect.gameObject.SetActive(true);
        effect.Play();

        SpawnedEffect spawnedEffect = new SpawnedEffect();
        spawnedEffect.SaveEffect(effect, particleContainer, info);
        // An auto-destroyed effect returns to the pool after LifeTime seconds (unscaled when asked).
        if (info.ShouldAutoDestroy)
            spawnedEffect.DestroyEffect(info.LifeTime);

        return spawnedEffect;
    }

    public void DestroyEffect(SpawnedEffect effect)
    {
        effect.DestroyEffect();
    }

    public static void DestroyPermanently(SpawnedEffect effect)
    {
        effect.DestroyEffectImmediate();
    }
}
