using UnityEngine;

/// <summary>
/// Drives the body along world X (the way it faces) at the current moving speed, keeping the
/// physics-set Y and Z components.
/// </summary>
public class ObstacleMoveController : MoveControllerBase
{
    [SerializeField] private Rigidbody _rigidbody = null;
    [SerializeField] private Transform _rootTransform = null;

    protected override Rigidbody RigidBody => _rigidbody;
    protected override Transform RootTransform => _rootTransform;

    protected override void FixedUpdate()
    {
        // Base runs first so Stop() and target logic set _movingSpeed before it is applied to
        // velocity.
        base.FixedUpdate();
        if (!_isActive)
            return;
        
        RigidBody.velocity = new Vector3((RigidBody.rotation * Vector3.forward).x * _movingSpeed, RigidBody.velocity.y, RigidBody.velocity.z);
    }
}
