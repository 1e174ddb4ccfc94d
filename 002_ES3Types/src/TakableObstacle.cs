using UnityEngine;
using DG.Tweening;

public class TakableObstacle : MonoBehaviour
{
    [SerializeField] protected Rigidbody _rigidbody;
    [SerializeField] protected bool _canTake;
    [SerializeField] private float _delayToDeactivate;

    private bool _isTaking;

    public Rigidbody Rigidbody => _rigidbody;

    public bool CanTake => _canTake;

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

    public virtual void SwitchActivity(bool isActive)
    {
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
