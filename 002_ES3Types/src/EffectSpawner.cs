using UnityEngine;
using UnityEngine.Serialization;

public class EffectSpawner : MonoBehaviour
{
    [SerializeField] private EffectSpawnInfo info;
    [SerializeField] private PoolInitializeInfo poolInitializeInfo;

    public EffectSpawnInfo Info => info;

    /// <summary>
    /// The pool is set up in Awake, before any Spawn call on this spawner.
    /// </summary>
    private void Awake()
    {
        ParticlePool.Initialize(poolInitializeInfo);
    }
}
