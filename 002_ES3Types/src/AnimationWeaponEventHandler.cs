/*
 * Turns animation event keys into weapon attack calls. A key acts only when a matching entry in
 * _eventInfos is marked active. startattack opens the attack on slot 1 and finishattack closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationWeaponEventHandler : AnimationEventHandler
{
    [SerializeField] private WeaponController _weaponController;
    [SerializeField] private CharacterBase _parentCharacter;

    [SerializeField] private List<EventInfo> _eventInfos;

    public override void OnEvent(string eventKey)
    {
        // Find returns the first entry with this key, or null if none matches, and in that case
        // the event is ignored.
        var eventInfo = _eventInfos.Find(x => x.Key == eventKey);
        if (eventInfo != null && eventInfo.IsActive)
        {
            if (eventKey == "startattack")
            {
                _weaponController.AttackStartSlot(1, true);
            }
            else
            {
                if (eventKey == "finishattack")
                {
                    _weaponController.AttackStartSlot(1, false);

                    // When the owner is the player, finishing an attack also resets IsSimpleHand
                    // on its animator.
                    if (_parentCharacter.IsPlayer)
                        _parentCharacter.CharacterAnimator.SetBool("IsSimpleHand", false);
                }
            }  
        }

    }

    [System.Serializable]
    private class EventInfo
    {
        public string Key;

        public bool IsActive;
    }
}
