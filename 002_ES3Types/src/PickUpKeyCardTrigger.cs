using UnityEngine;

public class PickUpKeyCardTrigger : TriggerBase
{
    [SerializeField]
    private KeyCardType _keyCardType;

    [SerializeField]
    private EffectSpawner _triggerEffect;

    public KeyCardType KeyCardType => _keyCardType;

    /// <summary>
    /// Only spawns the effect; the card type is exposed for others to read.
    /// </summary>
    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (_triggerEffect != null) _triggerEffect.SpawnOnObject(character.gameObject);
    }
}
