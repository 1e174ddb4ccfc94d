/*
 * Re-fires the bursts configured on a list of particle systems. Replay emits each burst's
 * particles immediately instead of restarting the systems. An editor context-menu command refills
 * the list from every child system, inactive ones included.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour
{
    [SerializeField] private List<ParticleSystem> particleSystems;
    
    public void Replay()
    {
        foreach (ParticleSystem system in particleSystems)
        {
            var emission = system.emission;
            var emissionBurstCount = emission.burstCount;
            for (int i = 0; i < emissionBurstCount; i++)
            {
                var burstInfo = system.emission.GetBurst(i);
                // Only the count's constant value is read, truncated to int. Burst times, cycles
                // and intervals are ignored.
                system.Emit((int) burstInfo.count.constant);
            }
        }
    }

    [ContextMenu("ReloadParticleSystems")]
    private void ReloadParticleSystems()
    {
        if (particleSystems == null)
        {
            particleSystems = new List<ParticleSystem>();
        }
        else
        {
            particleSystems.Clear();
        }
        
        particleSystems.AddRange(GetComponentsInChildren<ParticleSystem>(true));
    }
}
