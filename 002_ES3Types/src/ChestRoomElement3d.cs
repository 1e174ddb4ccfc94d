/*
 * Gives a chest-room slot a 3D chest animation. Closing clears any open effect, re-enables the
 * animator and fires the show trigger after a delay. Rewarding sets the open flag, spawns the open
 * effect on the slot and disables the animator after another delay.
 */
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ChestRoomElement3d : ChestRoomElementBase
{
    private static readonly int ShowAnimatorParameter = Animator.StringToHash("Show");
    private static readonly int OpenAnimatorParameter = Animator.StringToHash("Open");

    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private float _delayToHideAnimator;
    [SerializeField]
    private EffectSpawner _openEffect;
    [SerializeField]
    private float _showDelay;

    /// <summary>
    /// Kept so the next close can destroy the effect spawned on opening.
    /// </summary>
    private SpawnedEffect _spawnedEffect;

    /// <summary>
    /// The chest shows closed, after its show delay.
    /// </summary>
    protected override void SetClosed()
    {
        base.SetClosed();
        _spawnedEffect?.DestroyEffect();
        _spawnedEffect = null;
        // Needed because an earlier open disabled the animator after _delayToHideAnimator.
        _animator.enabled = true;
        _animator.SetBool(OpenAnimatorParameter, false);
        DelayManager.Instance.ExecuteInTime(_showDelay, () => _animator.SetTrigger(ShowAnimatorParameter));
    }

    /// <summary>
    /// The chest opens with its effect; the animator stops after its delay.
    /// </summary>
    protected override void ApplyRewarded(RewardSO reward, RewardTypeInfo info)
    {
        base.ApplyRewarded(reward, info);
        _animator.SetBool(OpenAnimatorParameter, true);
        _spawnedEffect = _openEffect.SpawnOnObject(gameObject);
        DelayManager.Instance.ExecuteInTime(_delayToHideAnimator, () => _animator.enabled = false);
    }
}
