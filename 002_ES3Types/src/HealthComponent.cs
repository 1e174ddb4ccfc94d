/*
 * Keeps a health value that Initialize sets from StartHealth; TryDamage subtracts, records the
 * damage and raises OnHealthChanged, and Kill or ForceKill deal exactly the remaining health.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HealthComponent : MonoBehaviour, IFullInititable {
    public event Action<float> OnHealthChanged;

    public DamageInfo LastDamageInfo => _lastDamageInfo;

    public bool IsAlive => _currentHealth > 0;
    
    public float StartHealth {
        get => _startHealth;
        set => _startHealth = value;
    }

    public float CurrentHealth {
        get => _currentHealth;
        set => _currentHealth = value;
    }


    [SerializeField]
    private float _startHealth;
    
    private DamageInfo _lastDamageInfo;

    private float _currentHealth;


    public bool TryDamage(DamageInfo info) {
        if (_currentHealth<=0) return false;
        _lastDamageInfo = info;
        CurrentHealth -= info.Damage;
        // Kill returns at once here because health is already at or below zero, so no second
        // damage is dealt; health 10 hit for 15 ends at -5.
        if (_currentHealth <= 0) {
            Kill(info);
        }

        OnHealthChanged?.Invoke(_currentHealth);

        return true;
    }

    public void Kill(DamageInfo info) {
        if (_currentHealth <= 0) return;
        // Health 30 becomes a 30-point TryDamage that lands on exactly 0 and raises
        // OnHealthChanged(0).
        TryDamage(new DamageInfo(CurrentHealth, info.Source));
    }

    public void ForceKill() {
        // Kill reads CurrentHealth rather than the info's amount, so only the default source
        // carries over.
        Kill(new DamageInfo(StartHealth, default));
    }

    public void Initialize() {
        _currentHealth = _startHealth;
    }

    public void Dispose() {

    }
}
