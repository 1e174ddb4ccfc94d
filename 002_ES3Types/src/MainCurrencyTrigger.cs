using Belnetor.ResourcesFramework.Demo;
using UnityEngine;

public class MainCurrencyTrigger : TriggerBase
{
    [SerializeField]
    private int _addCurrencyValue;

    [SerializeField]
    private EffectSpawner _collideEffect;

    /// <summary>
    /// Adds _addCurrencyValue to the main money and plays the effect on the touching character.
    /// </summary>
    public override void PlayerTeamTrigger(CharacterBase character)
    {
        base.PlayerTeamTrigger(character);
        MainMoneyHandler.Instance.AddResource(_addCurrencyValue);
        if (_collideEffect != null) _collideEffect.SpawnOnObject(character.gameObject);
    }
}
