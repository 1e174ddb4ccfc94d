using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weapon or fist held by a character: while its attack window is open, each character its
/// trigger touches is reported once through OnTryDamage.
/// </summary>
public class WeaponBase : MonoBehaviour
{
    public event Action<CharacterBase, DamageInfo> OnTryDamage;

    [SerializeField] private DamageInfo _damageInfo;

    private readonly List<CharacterBase> _hitCharacters = new List<CharacterBase>();
    private bool _isAttacking;

    public DamageInfo DamageInfo
    {
        get => _damageInfo;
        set => _damageInfo = value;
    }

    public bool IsAttacking => _isAttacking;

    public void SwitchAttack(bool isActive)
    {
        _isAttacking = isActive;
        _hitCharacters.Clear();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!_isAttacking || other == null)
            return;

        CharacterBase character = other.GetComponentInParent<CharacterBase>();
        if (character == null || _hitCharacters.Contains(character))
            return;

        _hitCharacters.Add(character);
        OnTryDamage?.Invoke(character, _damageInfo);
    }
}
