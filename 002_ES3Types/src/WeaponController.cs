/*
 * Builds a character's weapon list from an optional named start weapon and the serialized
 * defaults. Each weapon's damage attempts are routed through a self and team filter before damage
 * is dealt. Weapons are hidden while the character holds an obstacle and shown again when it
 * throws the obstacle. Dispose reads the list that Initialize creates, so Initialize has to run
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponController : MonoBehaviour, IFullInititable
{
    [SerializeField] private WeaponBase[] _defaultWeapons;
    
    [SerializeField] private DamageInfo _startDamageInfo;
    [SerializeField] private bool _applyStartDamageInfo;
    
    [SerializeField] private CharacterBase _character;
    [Enum(typeof(WeaponsType))] 
    public string _startWeapon;

    private List<WeaponBase> _currentWeapons;

    public string StartWeapon
    {
        get => _startWeapon;
        set => _startWeapon = value;
    }

    public WeaponBase[] DefaultWeapons
    {
        get => _defaultWeapons;
        set => _defaultWeapons = value;
    }

    public DamageInfo StartDamageInfo
    {
        get => _startDamageInfo;
        set => _startDamageInfo = value;
    }

    public void Initialize()
    {
        // The list is recreated on each Initialize, so slot numbering restarts at 1.
        _currentWeapons = new List<WeaponBase>();
        
        // Fills _character from a parent when it is unset, because everything below reads it.
        OnValidate();

        // The named start weapon is held first, so slot 1 is the held weapon and the defaults follow.
        if (!string.IsNullOrEmpty(_startWeapon))
        {
            // A missing info or prefab leaves out the start weapon, and the defaults then take
            // slots from 1.
            WeaponBase prefab = WeaponSettings.Instance.GetWeaponInfo(_startWeapon)?.WeaponPrefab;
            // Only the start weapon is instantiated, under the character's MainTransform; the
            // default weapons are used as they are.
            if (prefab != null)
                AddWeapon(Instantiate(prefab, _character.MainTransform));
        }

        foreach (WeaponBase weapon in _defaultWeapons)
            AddWeapon(weapon);

        if (_character.CharacterCollision != null)
        {
            // These handlers are paired with the removals in Dispose.
            _character.CharacterCollision.OnTakeObstacle += CharacterCollisionOnOnTakeObstacle;
            _character.CharacterCollision.OnThrowObstacle += CharacterCollisionOnThrowObstacle;
        }
    }

    public void Dispose()
    {
        // Unsubscribes every added weapon, the start weapon and the defaults alike.
        foreach (WeaponBase weapon in _currentWeapons)
            weapon.OnTryDamage -= WeaponOnOnTryDamage;

        if (_character.CharacterCollision != null)
        {
            _character.CharacterCollision.OnTakeObstacle -= CharacterCollisionOnOnTakeObstacle;
            _character.CharacterCollision.OnThrowObstacle -= CharacterCollisionOnThrowObstacle;
        }
    }

    /// <summary>
    /// Plays the attack; the animation's "startattack"/"finishattack" keys open and close the
    /// weapon's hit window through AttackStartSlot.
    /// </summary>
    public void Attack()
    {
        // PlayWeapon is told whether any weapon is held at all.
        _character.AnimatorController.PlayWeapon(_currentWeapons.Count > 0);
        _character.AnimatorController.PlayAttack();
    }

    public void StartAttack() => Attack();

    /// <summary>
    /// Slots count from 1 in the order the weapons were added.
    /// </summary>
    public void AttackStartSlot(int slot, bool isActive)
    {
        // With a start weapon and two defaults, slot 1 is the start weapon and slots 2 and 3 are
        // the defaults; slot 0 or 4 is ignored.
        if (slot >= 1 && slot <= _currentWeapons.Count)
            _currentWeapons[slot - 1].SwitchAttack(isActive);
    }

    public void SwitchWeaponsAvailability(bool isAvailable)
    {
        foreach (WeaponBase weapon in _currentWeapons)
            weapon.gameObject.SetActive(isAvailable);
    }

    public void HideWeapons()
    {
        SwitchWeaponsAvailability(false);
    }

    private void AddWeapon(WeaponBase weapon)
    {
        // When the flag is set, every added weapon has its DamageInfo replaced by the start one.
        if (_applyStartDamageInfo)
            weapon.DamageInfo = _startDamageInfo;

        weapon.OnTryDamage += WeaponOnOnTryDamage;
        _currentWeapons.Add(weapon);
    }

    private void CharacterCollisionOnThrowObstacle(TakableObstacle obstacle)
    {
        SwitchWeaponsAvailability(true);
    }

    private void CharacterCollisionOnOnTakeObstacle(TakableObstacle obstacle)
    {
        HideWeapons();
    }

    /// <summary>
    /// Hits only living characters of other teams; the damage is credited to this character.
    /// </summary>
    private void WeaponOnOnTryDamage(CharacterBase character, DamageInfo info)
    {
        // Hits on this character or on any teammate are dropped before damage is applied.
        if (character == _character || character.CharacterTeam == _character.CharacterTeam)
            return;

        // Source is written on the info the weapon passed, so the damaged character sees this
        // character as the attacker.
        info.Source = _character;
        character.TakeDamage(info);
    }

    private void OnValidate()
    {
        // Runs in the editor and from Initialize, so the reference can be left empty in the
        // inspector.
        if (_character == null)
            _character = GetComponentInParent<CharacterBase>();
    }
}
