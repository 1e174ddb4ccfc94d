using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages a character's weapons, starting from defaults, a start weapon name and optional starting
/// damage info.
/// </summary>
public class WeaponController : MonoBehaviour, IFullInititable
{
    [SerializeField] private WeaponBase[] _defaultWeapons;
    
    [SerializeField] private DamageInfo _startDamageInfo;
    [SerializeField] private bool _applyStartDamageInfo;
    
    [SerializeField] private CharacterBase _character;
    /// <summary>
    /// Stored as a string restricted to WeaponsType names by the attribute, so renaming an enum
    /// member breaks saved values.
    /// </summary>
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
        // Recreated on every Initialize, so weapons held before a re-initialise are dropped.
        _currentWeapons = new List<WeaponBase>();
        
        OnValidate();
    }

    public void Dispose()
    {
    }

    public void SwitchWeaponsAvailability(bool isAvailable)
    {
    }

    public void HideWeapons()
    {
    }

    private void AddWeapon(WeaponBase weapon)
    {
    }

    private void CharacterCollisionOnOnTrowObstacle(TakableObstacle obstacle)
    {
    }

    private void CharacterCollisionOnOnTakeObstacle(TakableObstacle obstacle)
    {
    }

    private void WeaponOnOnTryDamage(CharacterBase character, DamageInfo info)
    {
    }

    private void OnValidate()
    {
    }
}
