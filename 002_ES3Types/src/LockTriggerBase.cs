/*
 * Base for doors opened through a lock mini-game. The first allowed player-team contact may spawn
 * enemies, marks the door as opening, and calls RunLockOpening. The subclass reports the result
 * through OpenLock.
 */
using System.Linq;
using UnityEngine;

public abstract class LockTriggerBase : OpenDoorTrigger
{
    [SerializeField]
    private Transform _spawnEnemiesRoot;
    protected override bool CanOpen => true;

    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (_isOpening || !CanOpen)
        {
            return;
        }

        if (_spawnEnemiesRoot != null)
        {
            // Enemies target the last enumerated team character, falling back to the one that
            // touched the lock.
            CharacterBase lastCharacter = CharactersComponent.EnumerateCharacters(true, true).LastOrDefault();
            new SpawnEnemiesEvent(_spawnEnemiesRoot, lastCharacter != null ? lastCharacter : character).FireEvent();
            // Cleared so the enemies spawn only once.
            _spawnEnemiesRoot = null;
        }

        _isOpening = true;

        RunLockOpening();
    }

    protected abstract void RunLockOpening();

    protected void OpenLock(bool isWin)
    {
        // Applies the result 0.1 s later through TryOpen, with the same delay as the plain door.
        DelayManager.Instance.ExecuteInTime(0.1f, () => TryOpen(isWin));
    }
}
