/*
 * On player-team contact, saves this trigger's transform as the checkpoint, if a GameManager
 * exists.
 */
using UnityEngine;

public class CheckpointTrigger : TriggerBase
{
    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (GameManager.Instance == null)
        {
            return;
        }

        GameManager.Instance.UpdateCheckPoint(transform);
    }
}
