using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Element variant driven by an Animator and an open effect instead of plain images.
/// </summary>
public class ChestRoomElement3d : ChestRoomElementBase
{
    /// <summary>
    /// Never assigned here, so it keeps the default value of zero.
    /// </summary>
    private static readonly int ShowAnimatorParameter;
    private static readonly int OpenAnimatorParameter;

    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private float _delayToHideAnimator;
    [SerializeField]
    private EffectSpawner _openEffect;
    [SerializeField]
    private float _showDelay;

    private SpawnedEffect _spawnedEffect;

    /// <summary>
    /// Overrides the base closed state; the body is empty.
    /// </summary>
    protected override void SetClosed()
    {
    }

    protected override void ApplyRewarded(RewardSO reward, RewardTypeInfo info)
    {
    }
}
