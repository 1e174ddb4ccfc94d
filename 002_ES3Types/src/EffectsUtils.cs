using System.Runtime.InteropServices;

public static class EffectsUtils
{
    /// <summary>
    /// Spawns effect on spawner transform
    /// </summary>
    public static SpawnedEffect Spawn(this EffectSpawner spawner)
    {
        return spawner.Info.Spawn(spawner.transform);
    }
    
    /// <summary>
    /// Spawns effect on specified or effects default transform
    /// </summary>
    public static SpawnedEffect Spawn(this EffectSpawnInfo info, [Optional] UnityEngine.Transform spawnTransform)
    {
        // Unity's null check also catches destroyed transforms, which fall back to the manager's
        // own transform.
        if (spawnTransform == null)
        {
            spawnTransform = EffectsManager.Instance.DefaultTransform;
        }
        
        return EffectsManager.Instance.PlayEffect(info, spawnTransform);
    }
}
