/// <summary>
/// A door that opens on the first player-team contact, with no condition.
/// </summary>
public class OpenDoorNoLockTrigger : OpenDoorTrigger
{
    protected override bool CanOpen => true;
}
