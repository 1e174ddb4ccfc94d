/*
 * A door trigger whose subclasses decide CanOpen. The first allowed player-team contact disables
 * the blocking colliders, marks the door as opening and, 0.1 s later, calls TryOpen(true). TryOpen
 * plays the opening or failure sound. On success it also flips the switcher and fires every door
 * animator's Open trigger.
 */
using MonetizationFramework.SoundManager;
using UnityEngine;

public abstract class OpenDoorTrigger : TriggerBase
{
    /// <summary>
    /// The Open parameter is hashed once for all doors.
    /// </summary>
    private static readonly int OpenTriggerName = Animator.StringToHash("Open");

    [SerializeField]
    private Animator[] _doorAnimations;

    [SerializeField]
    private GameObjectsSwitcher _openObjectsSwitcher;

    [SerializeField]
    private Collider[] _collidersForDisableInSuccess;

    [SerializeField]
    [Enum]
    private string _openingDoorSound;

    [SerializeField]
    [Enum]
    private string _notOpeningDoorSound;

    /// <summary>
    /// LockTriggerBase reads and sets _isOpening too, so a door of either kind starts opening only
    /// once.
    /// </summary>
    protected bool _isOpening;
    private bool _isOpened;

    protected abstract bool CanOpen { get; }

    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (_isOpening || !CanOpen)
        {
            return;
        }        

        if (_collidersForDisableInSuccess != null && !_isOpening)
        {
            foreach (Collider collider in _collidersForDisableInSuccess)
            {
                collider.enabled = false;
            }
        }

        _isOpening = true;
        base.PlayerTeamTrigger(character);

        // Deferred by 0.1 s through DelayManager instead of being opened in the same call.
        DelayManager.Instance.ExecuteInTime(0.1f, () => TryOpen(true));
    }

    /// <summary>
    /// Only success marks the door opened, flips the switcher and plays the door animators; each
    /// result plays its sound.
    /// </summary>
    protected virtual void TryOpen(bool isSuccess)
    {
        SoundManager.Instance.PlaySfx(isSuccess ? _openingDoorSound : _notOpeningDoorSound);
        // A failed attempt, which only a lock reports through OpenLock, plays the failure sound
        // and leaves the door closed with _isOpening still set.
        if (!isSuccess)
        {
            return;
        }

        _isOpened = true;
        // A lock door clears its blocking colliders only once its lock is opened.
        foreach (Collider collider in _collidersForDisableInSuccess)
        {
            collider.enabled = false;
        }
        if (_openObjectsSwitcher != null)
        {
            _openObjectsSwitcher.Switch(true);
        }

        foreach (Animator animator in _doorAnimations)
        {
            // Each animator is enabled before its Open trigger is set, so a door animator disabled
            // in the scene still plays.
            animator.enabled = true;
            animator.SetTrigger(OpenTriggerName);
        }
    }
}
