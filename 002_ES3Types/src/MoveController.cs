/*
 * Adapts MoveControllerBase movement to crowds: while the crowd's move controller is moving, the
 * crowd's root transform is moved and the stop distance becomes its setting plus 0.15; otherwise
 * the character's own root is used with 0.1. Each continued step either hands the target point to
 * the NavMeshAgent or moves the root straight toward it, and no rigidbody is returned while
 * attacking or while the crowd is free.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class MoveController : MoveControllerBase {
    [SerializeField]
    protected CustomCharacter _customCharacter;

    [SerializeField]
    private NavMeshAgent _navMeshAgent;

    public event Action OnTargetReceivedEvent;

    public bool IgnoreRigidBody { get; set; }

    protected bool UseNavMesh => _navMeshAgent != null && _navMeshAgent.enabled;

    protected bool IsAttacking => _customCharacter != null && _customCharacter.CurrentCharacterState == CharacterState.Attack;

    // The character's crowd is the one it stands in.
    protected CrowdController CrowdController => GetComponentInParent<CrowdController>();

    protected CrowdMoveController CrowdMoveController => CrowdController != default ? CrowdController.MoveController : default;

    protected override Rigidbody RigidBody {
        get {
            // CrowdController is looked up with GetComponentInParent on every read, so a change of
            // crowd takes effect at once.
            if (IgnoreRigidBody || (CrowdController!=default && CrowdController.IsFree)) {
                return default;
            }
            return base.RigidBody;
        }
    }

    protected override Transform RootTransform {
        get {
            if (CrowdMoveController == default || !CrowdMoveController.IsMove) {
                return base.RootTransform;
            }

            return CrowdMoveController.RootTransform;
        }
    }

    protected override float MinDistanceToTarget {
        get {
            if (CrowdMoveController == default || !CrowdMoveController.IsMove) return 0.1f;
            // A crowd DistanceToTarget of 1 gives a stop distance of 1.15.
            return CrowdMoveController.Settings.DistanceToTarget + 0.15f;
        }
    }

    protected override void ContinueMovingTowardsTarget() {
        if (Target == default) {
            // With no target the step unsubscribes itself, so later target events stop driving it.
            OnTargetReceivedEvent -= ContinueMovingTowardsTarget;
            return;
        }

        // Recomputed on every step, so RigidBody returns nothing exactly while the character is in
        // its attack state.
        IgnoreRigidBody = IsAttacking;
        DirectMoveTowards(Target, UseNavMesh);
    }

    /// <summary>
    /// One step straight at the target: through the agent, or by moving the root itself.
    /// </summary>
    public void DirectMoveTowards(MoveTargetInfo target, bool useNavMesh) {
        if (useNavMesh) {
            _navMeshAgent.SetDestination(target.Point);
            return;
        }

        // MovingSpeed 5 with a fixed step of 0.02 moves 0.1 units per call, and MoveTowards never
        // passes the target point.
        RootTransform.position = Vector3.MoveTowards(RootTransform.position, target.Point, MovingSpeed * Time.fixedDeltaTime);
    }

    protected override void Stop() {
        base.Stop();
        OnTargetReceivedEvent -= ContinueMovingTowardsTarget;
    }
}
