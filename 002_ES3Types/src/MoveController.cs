using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class MoveController : MoveControllerBase {
    [SerializeField]
    protected CustomCharacter _customCharacter;

    protected CrowdController CrowdController => _prBindedCharacter.CrowdController;

    protected CrowdMoveController CrowdMoveController => CrowdController.MoveController;

    protected override Rigidbody RigidBody {
        get {
            // With no body returned, movement is not driven by physics while ignoring it or while
            // the crowd is free.
            if (IgnoreRigidBody || (CrowdController!=default && CrowdController.IsFree)) {
                return default;
            }
            return base.RigidBody;
        }
    }

    protected override Transform RootTransform {
        get {
            // While the crowd moves, its root is moved instead of the character's own root.
            if (!CrowdMoveController.IsMove) {
                var transform = base.RootTransform;
                return transform;
            }

            var rootTransform = CrowdMoveController.RootTransform;
            return rootTransform;
        }
    }

    protected override float MinDistanceToTarget {
        get {
            if (!CrowdMoveController.IsMove) return 0.1f;
            // Example: a crowd DistanceToTarget of 1 stops the character at 1.15 units.
            var distanceToTarget = CrowdMoveController.Settings.DistanceToTarget + 0.15f;

            return distanceToTarget;
        }
    }

    protected override void ContinueMovingTowardsTarget() {
        // With no agent target the handler removes itself, so it stops being called on later
        // target events.
        if (TargetingComponent.AgentTargeting == default) {
            _customCharacter.OnTargetRecievedEvent -= ContinueMovingTowardsTarget;
            return;
        }

        // While attacking the rigidbody is ignored, so the step moves the transform directly.
        _customCharacter.MoveController.IgnoreRigidBody = _isAttacking;
        _customCharacter.MoveController.DirectMoveTowards(TargetingComponent.AgentTargeting, UseNavMesh);
    }

    protected override void Stop() {
        if (_customCharacter != default) {
            _customCharacter.OnTargetRecievedEvent -= ContinueMovingTowardsTarget;
        }
    }
}
