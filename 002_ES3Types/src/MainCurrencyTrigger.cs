using UnityEngine;

public class MainCurrencyTrigger : TriggerBase
{
    [SerializeField]
    private int _addCurrencyValue;

    [SerializeField]
    private EffectSpawner _collideEffect;

    /// <summary>
    /// Only plays the effect on the touching character; no currency is added.
    /// </summary>
    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (_collideEffect != null) _collideEffect.SpawnOnObject(character.gameObject);
    }
}
