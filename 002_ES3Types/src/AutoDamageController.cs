/*
 * Finds an enemy inside an attack range and view cone and runs a coroutine that, for a
 * CustomCharacter, walks to it and then fires the weapon at a fixed interval while the target
 * lives. Update first tries the character behind a newly set LastMovingTarget through
 * CheckCharacter, and otherwise scans the enemy team unless a target is already held. Targeting,
 * Attack and StopAttack share _isFoundTarget, _targetCharacter and _attackCoroutine, and
 * OnSwitchTargeting reports each start and end of an attack. Initialize has to run first, since it
 * caches the enemy team and the CustomCharacter and subscribes to the character's events; Dispose
 * unsubscribes.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class AutoDamageController : MonoBehaviour, IFullInititable {
    /// <summary>
    /// Raised with true when the attack coroutine starts and with false when it ends by itself or
    /// is stopped.
    /// </summary>
    public event Action<bool> OnSwitchTargeting;

    public float FovAngle {
        get => _fovAngle;
        set => _fovAngle = value;
    }

    public float DistanceToAttack {
        get => _distanceToAttack;
        set => _distanceToAttack = value;
    }

    public Collider DamageCollider => _damageCollider;

    public MoveTargetInfo LastMovingTarget {
        get => _lastMovingTarget;
        set {
            // Only a value that differs from the current one flags a recheck, so assigning the
            // same target again, or default twice, does not rerun CheckCharacter.
            if (value != _lastMovingTarget) {
                _shouldChangeTarget = true;
            }

            _lastMovingTarget = value;
        }
    }

    [SerializeField]
    private CharacterBase _currentCharacter;

    [SerializeField]
    private WeaponController _weaponController;

    [SerializeField]
    private float _distanceToAttack;

    [SerializeField]
    private float _fovAngle = 80f;

    [SerializeField]
    private float _delayBetweenAttack = 0.5f;

    [SerializeField]
    private Collider _damageCollider;

    private CharacterTeam _enemyTeam;

    private CustomCharacter _customCharacter;

    private bool _isFoundTarget;

    private MoveTargetInfo _lastMovingTarget;

    private Coroutine _attackCoroutine;
    private CharacterBase _targetCharacter;
    private bool _shouldChangeTarget;

    private void Update() {
        // Both the default value and MoveTargetInfo.Default count as no target, and the direct
        // check also needs a CustomCharacter.
        if (LastMovingTarget != default && _customCharacter != default) {
            if (MoveTargetInfo.Default != LastMovingTarget) {
                if (_shouldChangeTarget) {
                    _shouldChangeTarget = false;
                    // The flag is cleared before the check, so a given target is tried once; if it
                    // fails, the code goes on to the scan below, which is still skipped while a
                    // target is held.
                    if (CheckCharacter(LastMovingTarget.Collider.GetComponentInParent<CharacterBase>()))
                        return;
                }
            }
        } else {
            // Without a moving target or a CustomCharacter the found flag is cleared every frame,
            // so the scan below runs each frame and Targeting may swap _targetCharacter under the
            // running coroutine.
            _isFoundTarget = false;
        }

        if (_isFoundTarget) return;

        var enemyTeam = Teams.GetEnemyTeam(_currentCharacter.MainCharacterTeam);
        CharacterBase target = default;

        // Player enemies come from a different enumerator than other teams; both loops apply the
        // same range and cone tests.
        if (enemyTeam == CharacterTeam.Player) {
            foreach (var enemy in CharactersComponent.EnumerateCharacters(true, false)) {
                var distance = Vector3.Distance(_currentCharacter.MainCollider.bounds.center,
                    enemy.MainCollider.bounds.center);
                // Distance is measured between the centres of the two main colliders' bounds, not
                // between transforms.
                if (distance > DistanceToAttack) continue;
                var angle = Vector3.Angle(_currentCharacter.MainTransform.forward,
                    enemy.MainCollider.bounds.center -
                    _currentCharacter.MainCollider.bounds.center);
                // Vector3.Angle is unsigned and runs from 0 to 180, so FovAngle is a half-angle:
                // with the default 80, an enemy 90 degrees to the side is skipped, and the whole
                // cone spans 160 degrees.
                if (angle > FovAngle) continue;
                target = enemy;

                // The first enemy that passes both tests is taken, not the nearest one.
                break;
            }
        }
        else {
            foreach (var enemy in CharactersComponent.EnumerateTeams(enemyTeam, true)) {
                var distance = Vector3.Distance(_currentCharacter.MainCollider.bounds.center,
                    enemy.MainCollider.bounds.center);
                if (distance > DistanceToAttack) continue;
                var angle = Vector3.Angle(_currentCharacter.MainTransform.forward,
                    enemy.MainCollider.bounds.center -
                    _currentCharacter.MainCollider.bounds.center);
                if (angle > FovAngle) continue;

                target = enemy;
                break;
            }
        }

        if (target != default) {
            Targeting(target);
        }
        else {
            // Nothing in range: the moving target is cleared and any running attack is stopped.
            LastMovingTarget = default;
            StopAttack();
        }
    }

    private bool CheckCharacter(CharacterBase character) {
        // Only living characters of the team cached on Initialize or team change pass; others fall
        // through to the normal scan.
        if (character == null || !character.IsAlive || character.MainCharacterTeam!=_enemyTeam) return false;
        var distance = Vector3.Distance(_currentCharacter.MainCollider.bounds.center,
            character.MainCollider.bounds.center);
        if (distance > DistanceToAttack) {
            return false;
        }

        var angle = Vector3.Angle(_currentCharacter.MainTransform.forward,
            character.MainCollider.bounds.center -
            _currentCharacter.MainCollider.bounds.center);
        if (angle > FovAngle) {
            return false;
        }

        Targeting(character);
        return true;
    }

    public void Initialize() {
        _enemyTeam = Teams.GetEnemyTeam(_currentCharacter.MainCharacterTeam);
        _currentCharacter.OnCharacterTeamChanged += CurrentCharacterOnOnCharacterTeamChanged;
        _currentCharacter.OnCharacterKilled += CharacterBaseOnOnCharacterKilled;
        RefreshTeam(_currentCharacter.MainCharacterTeam);
    }

    /// <summary>
    /// The vision hands over its cone; the controller scans only while the vision is on.
    /// </summary>
    public void Initialize(CustomEnemyVision vision) {
        SwitchActivity(vision.isActiveAndEnabled);
    }

    public void Dispose() {
        _currentCharacter.OnCharacterTeamChanged -= CurrentCharacterOnOnCharacterTeamChanged;
        _currentCharacter.OnCharacterKilled -= CharacterBaseOnOnCharacterKilled;
        StopAttack();
    }

    public void SwitchActivity(bool isActive) {
        // Disabling the component stops Update, but Unity keeps a running coroutine going on a
        // disabled component, hence the explicit StopAttack.
        enabled = isActive;
        if (!isActive) {
            _isFoundTarget = false;
            StopAttack();
        }
    }

    private void StopAttack() {
        // Acts only while an attack runs, so OnSwitchTargeting(false) is not raised twice; it
        // repeats the end-of-loop reset in Attack because StopCoroutine skips that code.
        if (_attackCoroutine!=default) {
            StopCoroutine(_attackCoroutine);
            _customCharacter?.RefreshMoveController(true);
            _targetCharacter = default;
            _attackCoroutine = default;
            OnSwitchTargeting?.Invoke(false);
        }
    }

    private void Targeting(CharacterBase target) {
        _targetCharacter = target;
        _isFoundTarget = true;
        // A call while the coroutine runs only swaps _targetCharacter, which the attack loop reads
        // again on every pass.
        if (_attackCoroutine == default) {
            _attackCoroutine = StartCoroutine(Attack());
            OnSwitchTargeting?.Invoke(true);
        }
    }

    private IEnumerator Attack() {
        // Normal movement is switched off for the approach and switched back on when the loop
        // ends, by itself or through StopAttack.
        if (_customCharacter != default) {
            _customCharacter.RefreshMoveController(false);

            // The approach is yielded, so attacks begin only after MoveTowardsTarget finishes;
            // DistanceToAttack is passed along with the target.
            yield return _customCharacter.MoveTowardsTarget(_targetCharacter, DistanceToAttack);
        }

        // A fixed 0.4 second pause comes before the first attack.
        yield return new WaitForSeconds(0.4f);
        // The loop ends when the found flag is cleared or when the target is destroyed or no
        // longer alive.
        while (_isFoundTarget && _targetCharacter != null && _targetCharacter.IsAlive) {
            _weaponController.StartAttack();

            yield return new WaitForSeconds(_delayBetweenAttack);
        }

        // Reached only when the loop ends by itself; clearing the coroutine handle lets the next
        // Targeting start a new attack.
        _customCharacter?.RefreshMoveController(true);
        _isFoundTarget = false;
        _attackCoroutine = default;
        _targetCharacter = default;
        OnSwitchTargeting?.Invoke(false);
    }

    private void RefreshTeam(CharacterTeam newTeam) {
        // Only a CustomCharacter can walk to its target; any other character attacks where it stands.
        _customCharacter = _currentCharacter as CustomCharacter;
    }

    private void CharacterBaseOnOnCharacterKilled(CharacterBase character) {
        // The own character's death clears all target state and disables Update, so this
        // controller stays idle until it is enabled again.
        _isFoundTarget = false;
        LastMovingTarget = default;
        StopAttack();
        enabled = false;
    }

    private void CurrentCharacterOnOnCharacterTeamChanged(CharacterTeam oldTeam, CharacterTeam newTeam,
        CharacterBase character) {
        // Keeps the cached enemy team in step so CheckCharacter filters against the new side.
        _enemyTeam = Teams.GetEnemyTeam(_currentCharacter.MainCharacterTeam);
        RefreshTeam(newTeam);
    }

    private void OnValidate() {
        // Runs when inspector values change; while playing it passes the serialized values through
        // the property setters.
        if (Application.isPlaying) {
            DistanceToAttack = _distanceToAttack;
            FovAngle = _fovAngle;
        }
    }
}
