/*
 * A trap trigger switched on and off by Activate and Deactivate. Each method sets _isActive and
 * the matching Animator trigger. While the trap is active, any living character that enters is
 * killed.
 */
using UnityEngine;

public class ObstacleTriggerBase : TriggerBase
{
    /// <summary>
    /// Animator parameter names are hashed once and shared by every instance.
    /// </summary>
    protected static readonly int ActivateAnimation = Animator.StringToHash("Activate");
    protected static readonly int DeactivateAnimation = Animator.StringToHash("Deactivate");

    [SerializeField]
    protected Animator _animator;

    protected bool _isActive;

    public virtual void Deactivate()
    {
        _isActive = false;
        // _animator must be assigned, because both methods use it without a null check.
        _animator.SetTrigger(DeactivateAnimation);
    }

    public virtual void Activate()
    {
        _isActive = true;
        _animator.SetTrigger(ActivateAnimation);
        // Right after arming, calls the inherited enter handler with a null collider.
        OnTriggerEnter(null);
    }

    /// <summary>
    /// While active, a living character that enters is killed.
    /// </summary>
    public override void AliveTrigger(CharacterBase character)
    {
        base.AliveTrigger(character);
        if (_isActive) character.KillCurrentCharacter();
    }
}
