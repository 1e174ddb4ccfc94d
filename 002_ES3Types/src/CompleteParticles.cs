/*
 * Plays or stops one particle system through a static Instance. Each Awake overwrites Instance, so
 * the copy that woke last is the one reached.
 */
using UnityEngine;

public class CompleteParticles : MonoBehaviour
{
    public static CompleteParticles Instance;
    
    [SerializeField] private ParticleSystem particle;

    private void Awake()
    {
        Instance = this;
    }

    public void SetActiveParticles(bool isEnable)
    {
        if (isEnable)
        {
            particle.Play();
        }
        else
        {
            particle.Stop();
        }
    }
}
