/*
 * Player mover that steps out of the crowd whenever it has no target. It turns, walks a short
 * linear path sideways and then over to the target's Z, and moves at a reduced speed meanwhile.
 * When the sequence completes it restores the start speed and sends MoveBackToCrowdEvent.
 * Initialize starts a coroutine that waits on that event, and Dispose kills it.
 */
using DG.Tweening;
using MEC;
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerMovementController : MoveController
{
    [SerializeField] private float _speedCorrectionOutsideCrowd = 6;
    
    protected override float MovingSpeed
    {
        get
        {
            if (isMovingAwayFromCrowd)
            {
                // While away, a stopped target divides the speed by the correction and any other
                // case doubles that; with _movingSpeed 6 and correction 6 this gives 1 or 2.
                return Target != null && Target.Stopped ? _movingSpeed / _speedCorrectionOutsideCrowd : _movingSpeed / _speedCorrectionOutsideCrowd * 2;
            }
            
            return _movingSpeed;
        }
    }
    
    public override void Initialize()
    {
        base.Initialize();

        // The tag is this instance's ID, so Dispose kills only this controller's coroutine.
        Timing.RunCoroutine(Events.MoveBackToCrowdEvent.WaitForEvent(), GetInstanceID().ToString());
    }
    
    public override void Dispose()
    {
        base.Dispose();
        
        Timing.KillCoroutines(GetInstanceID().ToString());
    }

    bool isMovingAwayFromCrowd = false;

    protected override void MoveNoTarget()
    {
        base.MoveNoTarget();
        
        MovingWithCrowd();
    }

    bool isMovingWithCrowd;
    private Sequence MovingSequence;
    
    private void MovingWithCrowd()
    {
        // Runs every FixedUpdate without a target; the guard keeps a playing sequence from being
        // restarted.
        if (MovingSequence != null && MovingSequence.IsActive() && MovingSequence.IsPlaying() && MovingSequence.IsInitialized())
        {
            return;
        }
        
        // Facing is judged by whether the root's forward points along +X.
        bool isForward = Vector3.Dot(RootTransform.forward, Vector3.right) >= 0f;
        
        Vector3 forwardRotation = isForward ? new Vector3(0.0f, 90.0f, 0.0f) : new Vector3(0.0f, -90.0f, 0.0f);
        
        MovingSequence = DOTween.Sequence();

        MovingSequence.Append(RootTransform
            .DORotate(
                new Vector3(0.0f, transform.rotation.eulerAngles.y + 45.0f, 0.0f),
                .5f,
                RotateMode.WorldAxisAdd)
            .SetAutoKill(false));
        MovingSequence.Append(RootTransform.DORotate(forwardRotation, .2f));

        // Halves the speed while out of the crowd; back in the crowd it returns to the start speed.
        _movingSpeed -= MovingSpeed / 2;
        // This is set after the subtraction, so the halving reads the raw _movingSpeed (12 becomes
        // 6). From here on MovingSpeed also divides by the correction.
        isMovingAwayFromCrowd = true;

        MovingSequence.AppendInterval(2).Play().OnComplete(() =>
        {
            _movingSpeed = StartMovingSpeed;
            isMovingAwayFromCrowd = false;
            Events.MoveBackToCrowdEvent.Send();
        });
        
        // With correction 6 the offset is 7.5 - 7.5 = 0 facing +X and 5.5 - 4.5 = 1 otherwise.
        float xPosition = isForward ? 7.5f : 5.5f;
        xPosition -= isForward ? _speedCorrectionOutsideCrowd * 1.25f : _speedCorrectionOutsideCrowd * 0.75f;
        
        // Without a target, the path's second point keeps the current Z.
        float targetZ = Target != null ? Target.Point.z : transform.position.z;
        
        Vector3[] positions = new Vector3[]
        {
            transform.position + new Vector3(xPosition, 0.0f, 0.0f),
            new Vector3(transform.position.x + xPosition, transform.position.y, targetZ)
        };

        isMovingWithCrowd = true;

        // SetTarget tags the path tween with the root, so DOTween calls that look tweens up by
        // that root also reach it.
        transform.DOPath(positions, .7f, PathType.Linear)
                                         .SetAutoKill(false)
                                         .OnWaypointChange(index => DisableMovingCrowd())
                                         .SetTarget(RootTransform)
                                         .Play();
	}

    private void DisableMovingCrowd()
    {
        isMovingWithCrowd = false;
    }
}
