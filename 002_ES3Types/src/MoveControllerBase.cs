using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base for physics-driven movers; subclasses may supply the Rigidbody and root transform (by
/// default the root given to Initialize, else its own, and the body on it or above), and nothing
/// moves until SetActive(true).
/// </summary>
public abstract class MoveControllerBase : MonoBehaviour, IFullInititable
{
    [SerializeField] protected bool _isStartStopped = false;

    [SerializeField] protected float _rotationSpeed = 5;
    [SerializeField] protected float _movingSpeed = 5;
    [SerializeField] private VectorAxis _forwardAxis = VectorAxis.Right;

    protected bool _isActive = false;
    private Transform _rootTransform;
    private MoveTargetInfo _target = null;
    
    public bool CanStopped { get; set; } = true;

    /// <summary>
    /// A new target turns the heading toward it along X.
    /// </summary>
    public MoveTargetInfo Target
    {
        get => _target;
        set
        {
            _target = value;
            if (value != null)
                _forwardAxis = value.Point.x < RootTransform.position.x ? VectorAxis.NegativeRight : VectorAxis.Right;
        }
    }

    public event System.Action OnReachedTarget;

    protected virtual Rigidbody RigidBody => RootTransform.GetComponentInParent<Rigidbody>();
    protected virtual Transform RootTransform => _rootTransform != null ? _rootTransform : transform;
    protected virtual float MovingSpeed => _movingSpeed;
    /// <summary>
    /// Two physics steps of travel, e.g. speed 5 at 0.02 s gives 0.2 units of tolerance around the
    /// target.
    /// </summary>
    protected virtual float MinDistanceToTarget => MovingSpeed * Time.fixedDeltaTime * 2;

    public float StartMovingSpeed { get; set; }

    public float StartRotationSpeed { get; set; }
    

    /// <summary>
    /// Runs only while active: steers by target, then snaps the heading to ±90° on Y and forces a
    /// constant downward velocity.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        if(!_isActive)
            return;

        if (Target != null)
        {
            MovingTowardsTarget();
        }
        else
        {
            MoveNoTarget();
        }

        // Direction stays 0 for any other axis value, which faces the body along world +Z.
        float direction = 0f;
        
        if (_forwardAxis == VectorAxis.Forward || _forwardAxis == VectorAxis.Right)
        {
            direction = 1f;
        }
        else if (_forwardAxis == VectorAxis.NegativeForward || _forwardAxis == VectorAxis.NegativeRight)
        {
            direction = -1f;
        }
        
        // With no body (see the subclass) the step drives no physics.
        if (RigidBody == null)
            return;

        RigidBody.MoveRotation(Quaternion.Euler(0, 90f * direction, 0f));
        
        // Moves along the heading at the current speed.
        Vector3 velocity = RigidBody.rotation * Vector3.forward * MovingSpeed;
        // Overwrites vertical velocity every step so the body is pressed down at a fixed -10
        // rather than accelerating under gravity.
        velocity.y = -10f;
        RigidBody.velocity = velocity;
    }

    /// <summary>
    /// The start speeds are the serialized ones from the first step on, so a mover started before
    /// Initialize (a patrol's first frame) keeps them.
    /// </summary>
    protected virtual void Awake()
    {
        StartMovingSpeed = _movingSpeed;
        StartRotationSpeed = _rotationSpeed;
    }

    public virtual void Initialize()
    {
        // Once moving, _movingSpeed is the current speed (a reached target zeroes it), not the start one.
        if (_isActive)
            return;
        StartMovingSpeed = _movingSpeed;
        StartRotationSpeed = _rotationSpeed;
    }

    public virtual void Dispose()
    {
        _isActive = false;
    }

    public virtual void SetActive(bool isActive)
    {
        _isActive = isActive;
    }

    /// <summary>
    /// Moves the given root (its own transform when none) and takes the start speeds.
    /// </summary>
    public void Initialize(Transform rootTransform)
    {
        _rootTransform = rootTransform;
        Initialize();
    }

    public void ToMovePoint(MoveTargetInfo target)
    {
        Target = target;
        SetActive(true);
    }

    public void StopMoving()
    {
        Stop();
        SetActive(false);
    }

    /// <summary>
    /// The target is passed: stops and tells the target's and this mover's listeners.
    /// </summary>
    protected void ReachTarget()
    {
        Stop();
        MoveTargetInfo target = Target;
        Target = null;
        target.OnReachedTarget?.Invoke();
        OnReachedTarget?.Invoke();
    }

    /// <summary>
    /// Branch order matters: the X comparison (along the heading) wins first, and Z is checked only
    /// when X positions are exactly equal.
    /// </summary>
    protected virtual void MovingTowardsTarget()
    {
        float heading = _forwardAxis == VectorAxis.NegativeForward || _forwardAxis == VectorAxis.NegativeRight ? -1f : 1f;
        // Without a body the root's own position is the mover's.
        Vector3 position = RigidBody != null ? RigidBody.position : RootTransform.position;
        
        if (position.x * heading < Target.Point.x * heading)
        {
            _movingSpeed = StartMovingSpeed;
        }
        else if (position.x * heading > Target.Point.x * heading)
        {
            ReachTarget();
        }
        else if (position.z - Target.Point.z > MinDistanceToTarget)
        {
            _movingSpeed = StartMovingSpeed;
        }
        else if ((Target.Stopped && position.z - Target.Point.z < -MinDistanceToTarget) ||
                 (!Target.Stopped && position.z - Target.Point.z < MinDistanceToTarget))
        {
            ReachTarget();
        }
        else
        {
            RotationController.LookAt(RootTransform, Target.Point, _rotationSpeed * Time.fixedDeltaTime);
            
            ContinueMovingTowardsTarget();
        }
    }

    protected virtual void ContinueMovingTowardsTarget()
    {
        if (Target.Stopped)
        {
            _movingSpeed = StartMovingSpeed;
        }
        else
        {
            Stop();
        }
    }

    /// <summary>
    /// Zeroes speed and also clears the Rigidbody velocity so the body halts on this step instead
    /// of coasting.
    /// </summary>
    protected virtual void Stop()
    {
        _movingSpeed = 0;
        
        if (RigidBody != null && RigidBody.velocity != Vector3.zero)
        {
            RigidBody.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Swaps the axis between its Forward and Right variants whenever it differs from the
    /// normalised axis, keeping the sign.
    /// </summary>
    protected virtual void MoveNoTarget()
    {
        VectorAxis vectorAxis = _forwardAxis == VectorAxis.Forward || _forwardAxis == VectorAxis.NegativeForward
            ? VectorAxis.Forward
            : VectorAxis.Right;
        
        if (_forwardAxis != vectorAxis)
        {
            if (_forwardAxis == VectorAxis.Right)
            {
                _forwardAxis = VectorAxis.Forward;
            }
            else if (_forwardAxis == VectorAxis.Forward)
            {
                _forwardAxis = VectorAxis.Right;
            }
            else if (_forwardAxis == VectorAxis.NegativeRight)
            {
                _forwardAxis = VectorAxis.NegativeForward;
            }
            else if (_forwardAxis == VectorAxis.NegativeForward)
            {
                _forwardAxis = VectorAxis.NegativeRight;
            }
        }
    }
}
