/*
 * Holds a pooled effect's particle systems. Reset fills the array from the active children only
 * when the component is reset in the editor.
 */
using UnityEngine;

public class ParticleContainer : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] _particles;

    public ParticleSystem[] Particles => _particles;

    private void Reset()
    {
        _particles = GetComponentsInChildren<ParticleSystem>();
    }
}
