using UnityEngine;
using DG.Tweening;

public class TakableObstacle : MonoBehaviour
{
    [SerializeField] protected Rigidbody _rigidbody;
    [SerializeField] protected bool _canTake;
    [SerializeField] private float _delayToDeactivate;
    [SerializeField] private ETakableObstacleType _obstacleType;

    private bool _isTaking;

    public Rigidbody Rigidbody => _rigidbody;

    public bool CanTake => _canTake;

    public ETakableObstacleType ObstacleType => _obstacleType;

    public bool IsDead { get; private set; }

    /// <summary>
    /// A takable obstacle that nobody holds reacts to a touch.
    /// </summary>
    public bool CanTouch => _canTake && !_isTaking;

    public bool IsDefaultObstacle { get; set; }

    private Transform _defaultParent;

    protected virtual void Awake()
    {
        // Cached before anything reparents this object, so Deactivate can return it here.
        _defaultParent = transform.parent;

        SwitchActivity(false);
    }

    public virtual void Activate()
    {
        SwitchActivity(true);
    }

    /// <summary>
    /// An active obstacle is a free body under gravity; an inactive one is held still.
    /// </summary>
    public virtual void SwitchActivity(bool isActive)
    {
        if (_rigidbody == null)
            return;

        _rigidbody.isKinematic = !isActive;
        _rigidbody.useGravity = isActive;
    }

    public virtual void AutoTouch(ObstacleBaseTouchInfo touchInfo)
    {
        Activate();
    }

    /// <summary>
    /// Called when a take point takes this obstacle and again when it throws it; a thrown obstacle
    /// is deactivated after _delayToDeactivate.
    /// </summary>
    public virtual void AutoTake(ObstacleBaseTouchInfo touchInfo)
    {
        _isTaking = !_isTaking;

        if (!_isTaking)
            Invoke(nameof(Deactivate), _delayToDeactivate);
    }

    /// <summary>
    /// A solid hit breaks the obstacle: it drops and is deactivated after _delayToDeactivate.
    /// </summary>
    public virtual void Collision()
    {
        IsDead = true;
        Activate();
        Invoke(nameof(Deactivate), _delayToDeactivate);
    }

    public virtual void Deactivate()
    {
        // The flag is cleared, so a default obstacle is reparented and hidden once; later calls
        // only switch activity.
        if (IsDefaultObstacle)
        {
            IsDefaultObstacle = false;
            DeactivateTakableObstacle();
        }
        else
        {
            SwitchActivity(false);
        }

        void DeactivateTakableObstacle()
        {
            transform.SetParent(_defaultParent);
            gameObject.SetActive(false);
        }
    }

    public void ApplyNewTakePoint(Transform newTakeTransform)
    {
        float transitionTime = 0.25f;

        // All three tweens last 0.25 s. Parenting waits until the last one completes, and the
        // target's local scale is used as this object's local scale.
        transform.DOMove(newTakeTransform.position, transitionTime);
        transform.DORotateQuaternion(newTakeTransform.rotation, transitionTime);
        transform.DOScale(newTakeTransform.localScale, transitionTime).OnComplete(() =>
        {
            SetParent();
        });

        void SetParent()
        {
            transform.SetParent(newTakeTransform);
        }
    }
}
