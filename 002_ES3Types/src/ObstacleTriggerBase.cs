using UnityEngine;

public class ObstacleTriggerBase : TriggerBase
{
    protected static readonly int ActivateAnimation = Animator.StringToHash("Activate");
    protected static readonly int DeactivateAnimation = Animator.StringToHash("Deactivate");

    [SerializeField]
    protected Animator _animator;

    protected bool _isActive;

    /// <summary>
    /// Only clears the flag; Activate does not set it here.
    /// </summary>
    public virtual void Deactivate()
    {
        _isActive = false;
    }

    /// <summary>
    /// Runs the enter handler with a null collider, so overrides must cope with null.
    /// </summary>
    public virtual void Activate()
    {
        OnTriggerEnter(null);
    }
}
