using UnityEngine;
using DG.Tweening;

public class LookAtCameraObject : MonoBehaviour
{
    /// <summary>
    /// Exposed as a property so other code can swap the target at runtime.
    /// </summary>
    [SerializeField] private Transform lookTarget;
    
    public Transform LookTarget
    {
        get => lookTarget;
        set => lookTarget = value;
    }
    // With no target set, the object faces the main camera.
    private void Start()
    {
        if (lookTarget == null && Camera.main != null) lookTarget = Camera.main.transform;
    }

    private void Update()
    {
        if (lookTarget != null) transform.LookAt(lookTarget);
    }
}
