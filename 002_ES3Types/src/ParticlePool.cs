using UnityEngine;

/// <summary>
/// Particle containers of one prefab (PoolInitializeInfo.PoolObject), kept in the PoolManager's
/// pool and placed at the spawn transform when taken out.
/// </summary>
public class ParticlePool
{
    private readonly GameObject _poolObject;
    private readonly Transform _spawnTransform;

    private ParticlePool(GameObject poolObject, Transform spawnTransform)
    {
        _poolObject = poolObject;
        _spawnTransform = spawnTransform;
    }

    public static void Initialize(PoolInitializeInfo info)
    {
        if (info.ShouldInitializeFromPool)
            info.Initialize();
    }

    public static ParticlePool GetInstance(PoolInitializeInfo info, Transform spawnTransform = null)
    {
        return new ParticlePool(info.PoolObject, spawnTransform);
    }

    public ParticleContainer DequeueParticle()
    {
        GameObject container = PoolManager.Instance.GetFromPool(_poolObject, _spawnTransform.position, _spawnTransform.rotation, null);
        return container.GetComponent<ParticleContainer>();
    }

    public void EnqueueParticle(ParticleContainer container)
    {
        PoolManager.Instance.ReturnToPool(container.gameObject);
    }
}
