/*
 * Spawns its configured effect and throttles repeats. Spawn refuses while the previous effect's
 * LifeTime has not elapsed; the other two spawn methods skip that check but still reset the timer.
 * Awake initializes the particle pool from the serialized pool settings.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EffectSpawner : MonoBehaviour
{
    [SerializeField] private EffectSpawnInfo info;
    [SerializeField] private PoolInitializeInfo poolInitializeInfo;

    /// <summary>
    /// MinValue makes the first Spawn always pass the LifeTime check.
    /// </summary>
    private float _lastSpawnTime = float.MinValue;

    public EffectSpawnInfo Info => info;

    private void Awake()
    {
        ParticlePool.Initialize(poolInitializeInfo);
    }

    /// <summary>
    /// Spawns at the position unless the last effect of this spawner is still within its LifeTime.
    /// </summary>
    public SpawnedEffect Spawn(Vector3 position)
    {
        // For example, with LifeTime 2, a last spawn at 10 and a call at 11, the difference is 1,
        // which is less than 2, so the call returns null and callers must handle that.
        if (Time.time - _lastSpawnTime < info.LifeTime)
            return null;
        return SpawnEffectWithoutDurationCheck(position);
    }

    public SpawnedEffect SpawnEffectWithoutDurationCheck(Vector3 position)
    {
        _lastSpawnTime = Time.time;
        // Resolves to the extension method, which spawns at this spawner's transform. The
        // container is then moved to the given position.
        SpawnedEffect effect = this.Spawn();
        effect.ParticleContainer.transform.position = position;
        return effect;
    }

    public SpawnedEffect SpawnOnObject(GameObject target)
    {
        _lastSpawnTime = Time.time;
        return info.Spawn(target.transform);
    }
}
