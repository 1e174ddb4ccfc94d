/*
 * Drives a character's Animator. It wraps the assigned controller in an AnimatorOverrideController
 * so the Idle clip can be swapped per instance. It picks that clip from the list entry that
 * matches the character's team. It exposes run, attack, turn and weapon parameters, plus protected
 * setters for subclasses. Initialize must run before clip swaps take effect, because
 * ReloadAnimationClip does nothing while the override is null; Dispose puts the wrapped controller
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorControllerBase : MonoBehaviour, IFullInititable
{
    /// <summary>
    /// Parameter hashes are computed once per type, so each set call avoids hashing the name
    /// string.
    /// </summary>
    private static readonly int IsRunParameterName = Animator.StringToHash("IsRun");
    private static readonly int Attack = Animator.StringToHash("Attack");
    private static readonly int Turn = Animator.StringToHash("Turn");
    private static readonly int IsWeapon = Animator.StringToHash("IsWeapon");

    private const string IdleAnimation = "Idle";

    [SerializeField] private CharacterBase _character;
    [SerializeField] private Animator _animator;
    [SerializeField] private List<TeamAnimations> _idleAnimations;
    [SerializeField] private bool _isStartRun;

    private AnimatorOverrideController _animatorOverrideController;

    private AnimationClip _defaultIdleAnimation;

    private bool _isRun;

    public Animator Animator => _animator;

    /// <summary>
    /// The field mirrors the Animator bool, so the value can be read back without querying the
    /// Animator.
    /// </summary>
    public bool IsRun
    {
        get => _isRun;
        set
        {
            _isRun = value;
            _animator.SetBool(IsRunParameterName, value);
        }
    }

    public void Initialize()
    {
        _animatorOverrideController = new AnimatorOverrideController(_animator.runtimeAnimatorController);
        _animator.runtimeAnimatorController = _animatorOverrideController;
        // Order matters here: the override is installed before the Idle slot is read, and the base
        // clip is saved before RefreshIdleAnimation overwrites the slot, so that clip stays
        // available as the fallback.
        _defaultIdleAnimation = _animatorOverrideController[IdleAnimation];
        RefreshIdleAnimation();
        // Applied after the controller swap, so the start run state is written to the controller
        // now in use.
        IsRun = _isStartRun;
    }

    /// <summary>
    /// Puts back the controller the override wrapped, so the next Initialize wraps it again.
    /// </summary>
    public void Dispose()
    {
        if (_animatorOverrideController != null)
            _animator.runtimeAnimatorController = _animatorOverrideController.runtimeAnimatorController;
    }

    public void PlayAttack() =>
        _animator.SetTrigger(Attack);

    public void PlayTurn() =>
        _animator.SetTrigger(Turn);

    public void PlayWeapon(bool isActive) =>
        _animator.SetBool(IsWeapon, isActive);

    protected void SetBool(int id, bool value) =>
        _animator.SetBool(id, value);

    protected void SetTrigger(int id) =>
        _animator.SetTrigger(id);

    protected void SetFloat(int id, float value) =>
        _animator.SetFloat(id, value);

    protected void ReloadAnimationClip(AnimationClip animationClip, string state)
    {
        if (_animator != null && _animatorOverrideController != null)
            _animatorOverrideController[state] = animationClip;
    }

    protected virtual void OnValidate()
    {
    }

    /// <summary>
    /// Picks the Idle clip listed for the character's team.
    /// </summary>
    private void RefreshIdleAnimation()
    {
        // A team with no Idle entry falls back to the base clip instead of leaving the slot empty.
        AnimationClip idleAnimation = _idleAnimations.Find(x => x.Team == _character.CharacterTeam).GetAnimationClipTypeByName(IdleAnimation);

        if (idleAnimation != null)
            ReloadAnimationClip(idleAnimation, IdleAnimation);
        else
            ReloadAnimationClip(_defaultIdleAnimation, IdleAnimation);
    }
}
