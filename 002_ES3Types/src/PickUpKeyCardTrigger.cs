using UnityEngine;

public class PickUpKeyCardTrigger : TriggerBase
{
    [SerializeField]
    private KeyCardType _keyCardType;

    [SerializeField]
    private EffectSpawner _triggerEffect;

    public KeyCardType KeyCardType => _keyCardType;

    /// <summary>
    /// Adds the card to the level's count and spawns the effect; the card type is exposed for
    /// others to read.
    /// </summary>
    public override void PlayerTeamTrigger(CharacterBase character)
    {
        base.PlayerTeamTrigger(character);
        CommonLevelsManager.Instance.CurrentLevel.AddKeyCard(_keyCardType);
        if (_triggerEffect != null) _triggerEffect.SpawnOnObject(character.gameObject);
    }
}
