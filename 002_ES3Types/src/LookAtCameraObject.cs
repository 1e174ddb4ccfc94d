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
    private void Start()
    {
        
    }

    private void Update()
    {
        

    }
}
