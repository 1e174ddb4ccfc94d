/*
 * Holds at most one TakableObstacle at a take point: TryTake reparents it there and jumps it in
 * with a DOTween tween, then joins it to the parent's rigidbody with a FixedJoint if it uses
 * gravity. TryThrowObstacle undoes this, pushing a jointed body forward and putting the obstacle
 * back under its former parent; with nothing held it first takes DefaultTakableObstacle.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class AutoTakeComponent : MonoBehaviour {
    [SerializeField]
    private Transform _takePoint;

    [SerializeField]
    private TakableObstacle _defaultTakableObstacle;

    private FixedJoint _fixedJoint;

    public TakableObstacle DefaultTakableObstacle => _defaultTakableObstacle;

    private bool _isTaking;
    private TakableObstacle _takableObstacle;
    private Transform _defaultObstacleParent;

    public bool TryThrowObstacle(out TakableObstacle obstacle) {
        obstacle = default;

        if (_takableObstacle == default) {
            // With nothing held, the default obstacle is taken and thrown in the same call; its
            // tween is killed before completing, so no joint is made and no push is applied.
            if (DefaultTakableObstacle == default || !TryTake(DefaultTakableObstacle))
                return false;
        }

        obstacle = _takableObstacle;

        if (_fixedJoint != default) {
            var rb = _fixedJoint.GetComponent<Rigidbody>();
            Destroy(_fixedJoint);
            _fixedJoint = null;


            rb.interpolation = RigidbodyInterpolation.None;
            // Acceleration mode ignores the body's mass, so every thrown obstacle gets the same
            // push of 50 along the take point's forward.
            rb.AddForce(_takePoint.transform.forward * 50f, ForceMode.Acceleration);
        }

        // The take point is reset because the take tween lerps its scale and position toward these
        // same values; a take tween still running is killed so it moves neither again.
        _takableObstacle.transform.DOKill();
        _takePoint.localScale = Vector3.one;
        _takePoint.localPosition = Vector3.zero;
        _takableObstacle.transform.SetParent(_defaultObstacleParent);

        _takableObstacle.AutoTake(default(ObstacleBaseTouchInfo));
        _takableObstacle = default;
        _isTaking = false;
        return true;
    }

    public bool TryTake(TakableObstacle obstacle) {
        // A point that already holds an obstacle refuses the new one and changes nothing.
        if (_takableObstacle != default) return false;
        _takableObstacle = obstacle;
        // Remembered so that a throw can put the obstacle back under this parent.
        _defaultObstacleParent = _takableObstacle.transform.parent;
        obstacle.transform.SetParent(_takePoint.transform);

        var takePointTransform = _takePoint.transform;
        var localScale = takePointTransform.localScale;
        var localPosition = takePointTransform.localPosition;

        obstacle.transform.DOKill();

        obstacle.transform.DOJump(_takePoint.transform.position, 1, 1, 0.3f)
            .OnUpdate(() => {
                // The factor is Time.deltaTime times 10, about 0.17 at 60 fps, so each frame
                // removes roughly a sixth of the remaining gap to unit scale and the local origin.
                localScale = Vector3.Lerp(localScale, Vector3.one, Time.deltaTime * 10);
                takePointTransform.localScale = localScale;

                localPosition = Vector3.Lerp(localPosition, Vector3.zero, Time.deltaTime * 10);
                takePointTransform.localPosition = localPosition;
            }).OnComplete(() => {
                // The joint is made only if the obstacle is still held when the jump ends and has
                // a rigidbody under gravity.
                if (_takableObstacle != default && _takableObstacle.Rigidbody != default &&
                    _takableObstacle.Rigidbody.useGravity) {
                    _fixedJoint = _takableObstacle.gameObject.AddComponent<FixedJoint>();
                    _fixedJoint.connectedBody = takePointTransform.parent.GetComponent<Rigidbody>();
                }
            });
        obstacle.AutoTake(default(ObstacleBaseTouchInfo));
        return true;
    }
}
