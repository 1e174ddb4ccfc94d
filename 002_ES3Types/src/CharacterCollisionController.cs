/*
 * Wraps each collider under the character in a CollisionEntity that adds a notifier component and
 * re-raises its enter and exit events tagged with the entity.
 * CharacterCollisionController.Initialize first gives nearby take components trigger spheres, then
 * wraps every child collider and routes the events: trigger contacts report characters through
 * OnCollide and let the nearest take component grab an obstacle, while physical contacts make
 * obstacles run their collision response. ThrowObstacle releases through the first take component
 * that succeeds and reports the obstacle through OnThrowObstacle.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class CollisionEntity {
    public event Action<CollisionEntity, Collision> OnCollide;
    public event Action<CollisionEntity, Collider> OnTriggerCollide;
    public event Action<CollisionEntity, Collision> OnCollideExitEvent;
    public event Action<CollisionEntity, Collider> OnTriggerExitEvent;

    public Collider Collider { get; private set; }

    public CollisionEntity(Collider collider) {
        Collider = collider;

        // Adds a CharactersCollider only when no ICharactersCollider is already on the collider's
        // object.
        if (Collider.GetComponent<ICharactersCollider>() == default) {
            Collider.gameObject.AddComponent<CharactersCollider>();
        }

        var collisionNotifyComponent = Collider.gameObject.AddComponent<CollisionNotifyComponent>();
        collisionNotifyComponent.OnCollide += OnOnCollide;
        collisionNotifyComponent.OnTriggerCollide += OnOnTriggerCollide;
        collisionNotifyComponent.OnTriggerExitEvent += OnOnTriggerExitEvent;
        collisionNotifyComponent.OnCollideExitEvent += OnOnCollideExitEvent;
        collisionNotifyComponent.CollisionEntity = this;
    }

    private void OnOnCollideExitEvent(Collision collision) {
        OnCollideExitEvent?.Invoke(this, collision);
    }

    private void OnOnTriggerExitEvent(Collider other) {
        OnTriggerExitEvent?.Invoke(this, other);
    }

    private void OnOnTriggerCollide(Collider other) {
        OnTriggerCollide?.Invoke(this, other);
    }

    private void OnOnCollide(Collision collision) {
        OnCollide?.Invoke(this, collision);
    }
}

public class CharacterCollisionController : MonoBehaviour, IFullInititable {
    public event Action<CharacterBase> OnCollide;

    public event Action<TakableObstacle> OnTakeObstacle;

    public event Action<TakableObstacle> OnThrowObstacle;

    [SerializeField]
    private AutoTakeComponent[] _takeComponents;

    [SerializeField]
    private CharacterBase _character;

    public CharacterBase Character => _character;
    public AutoTakeComponent[] TakeComponents => _takeComponents;

    private CollisionEntity[] _collisionEntities;

    public void Initialize() {
        // Compares squared distance with 3 * 3, so only take components within 3 units of this
        // object get a sphere: one at 2.5 units gives 6.25 and qualifies.
        var autoTakeComponents = GetComponentsInChildren<AutoTakeComponent>()
            .Where(p => (p.transform.position - transform.position).sqrMagnitude <= 3 * 3);
        foreach (var takeComponent in autoTakeComponents) {
            // The spheres are added before the colliders are collected below, so they are wrapped
            // too and their trigger contacts reach TryCollideTrigger.
            var collider = takeComponent.gameObject.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            collider.radius = 1;
        }

        // Every collider under this object is wrapped, trigger or not; Dispose walks this array,
        // so it must not run before Initialize.
        _collisionEntities = GetComponentsInChildren<Collider>().Select(p => new CollisionEntity(p)).ToArray();
        foreach (var collisionEntity in _collisionEntities) {
            collisionEntity.OnCollide += EntityOnOnCollide;
            collisionEntity.OnTriggerCollide += EntityOnOnTriggerCollide;
            collisionEntity.OnTriggerExitEvent += EntityOnOnTriggerExitEvent;
            collisionEntity.OnCollideExitEvent += EntityOnOnCollideExitEvent;
        }
    }

    public void Dispose() {
        OnCollide = default;
        foreach (var collisionEntity in _collisionEntities) {
            collisionEntity.OnCollide -= EntityOnOnCollide;
            collisionEntity.OnTriggerCollide -= EntityOnOnTriggerCollide;
            collisionEntity.OnTriggerExitEvent -= EntityOnOnTriggerExitEvent;
            collisionEntity.OnCollideExitEvent -= EntityOnOnCollideExitEvent;
        }
    }

    public void ThrowObstacle() {
        // Array order sets priority; because a component holding nothing may throw its
        // DefaultTakableObstacle, one can succeed even while empty.
        foreach (var takeComponent in TakeComponents) {
            if (takeComponent.TryThrowObstacle(out var obstacle)) {
                OnThrowObstacle?.Invoke(obstacle);
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when TakeComponents is empty.
    /// </summary>
    private AutoTakeComponent GetNearestAutoTakeComponent(Vector3 point) {
        AutoTakeComponent nearest = default;

        // Squared distances keep the same order as real ones, and the strict comparison keeps the
        // earlier component on a tie.
        var minDist = float.MaxValue;
        foreach (var takeComponent in TakeComponents) {
            var dist = (takeComponent.transform.position - point).sqrMagnitude;
            if (dist < minDist) {
                minDist = dist;
                nearest = takeComponent;
            }
        }

        return nearest;
    }

    private void TryCollideTrigger(GameObject other) {
        // The same contact may both report a character and handle an obstacle when both are found
        // among the parents.
        var character = other.GetComponentInParent<CharacterBase>();
        if (character != default) {
            OnCollide?.Invoke(character);
        }

        var takableObstacle = other.GetComponentInParent<TakableObstacle>();
        if (takableObstacle != default && !takableObstacle.IsDead) {
            // Touching depends on CanTouch, but the take attempt below runs either way for any
            // obstacle that is not dead.
            if (takableObstacle.CanTouch) {
                takableObstacle.AutoTouch(new ObstacleBaseTouchInfo() {
                    HumanType = EHumanType.DrunkSurvivor,
                    TouchType = ETouchType.Auto
                });
            }

            var takeComponent = GetNearestAutoTakeComponent(takableObstacle.transform.position);
            // Only the nearest component is tried; if it already holds something, the obstacle is
            // not offered to the others.
            if (takeComponent != default && takeComponent.TryTake(takableObstacle)) {
                OnTakeObstacle?.Invoke(takableObstacle);
            }
        }
    }

    private void TryExitTrigger(GameObject other) {
        var takableObstacle = other.GetComponentInParent<TakableObstacle>();
    }

    private void TryCollideObstacle(GameObject collisionObject) {
        var obstacle = collisionObject.GetComponentInParent<TakableObstacle>();
        if (obstacle == default) return;
        if (obstacle.IsDead) return;

        // Obstacles of type Collision are left alone; every other live type runs its Collision
        // response.
        if (obstacle.ObstacleType != ETakableObstacleType.Collision) {
            obstacle.Collision();
        }
    }

    private void EntityOnOnCollide(CollisionEntity entity, Collision collision) {
        TryCollideObstacle(collision.gameObject);
    }

    private void EntityOnOnTriggerCollide(CollisionEntity entity, Collider other) {
        TryCollideTrigger(other.gameObject);
    }

    private void EntityOnOnCollideExitEvent(CollisionEntity entity, Collision collision) {
    }

    private void EntityOnOnTriggerExitEvent(CollisionEntity entity, Collider other) {
        TryExitTrigger(other.gameObject);
    }

    private void OnValidate() {
        var squaredDist = 0.9f * 0.9f;
        if (_takeComponents != null) {
            foreach (var takeComponent in _takeComponents) {
                if (takeComponent == default) continue;
                // In the editor this starts an endless yoyo tween of 0.9 * 0.9 / 4 = 0.2025 units
                // along local right, one second each way.
                takeComponent.transform.DOLocalMove(Vector3.right * squaredDist / 4, 1)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1, LoopType.Yoyo);
            }
        }
    }
}
