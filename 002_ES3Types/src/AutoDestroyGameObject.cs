/*
 * Destroys its GameObject a serialized number of seconds after Start runs.
 */
using UnityEngine;

public class AutoDestroyGameObject : MonoBehaviour
{
    [SerializeField] 
    private float _destroyTime;

    private void Start()
    {
        // Destruction is scheduled, so the object persists until the delay elapses.
        Destroy(gameObject, _destroyTime);
    }
}
