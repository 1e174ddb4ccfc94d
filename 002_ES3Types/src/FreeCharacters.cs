using System.Collections.Generic;
using UnityEngine;

public class FreeCharacters : OpenDoorNoLockTrigger
{
    [SerializeField]
    private List<CustomCharacter> _characters;

    [SerializeField]
    private List<Rigidbody> _rigidbodies;

    [SerializeField]
    private float _maxSpeedToTarget;

    protected override void TryOpen(bool isSuccess)
    {
        base.TryOpen(isSuccess);
        if (isSuccess)
        {
            // Each freed character waits until its agent's speed drops below _maxSpeedToTarget
            // before it is sent running to its target point.
            foreach (var character in _characters)
            {
                character.ActivateAgent();
                DelayManager.Instance.ExecuteCustomRoutine(new WaitUntil(() => character.NavMeshAgent.velocity.magnitude < _maxSpeedToTarget), 
                    () => character.SetCustomRun(character.TargetPoint, true));
            }
            // Props start falling or moving only on a successful open.
            foreach (var rigidBody in _rigidbodies)
            {
                rigidBody.isKinematic = false;
            }
        }
    }
}
