/// <summary>
/// Shows a lock screen for the lock being played; its components follow that lock.
/// </summary>
public class LockScreenShowInfo : ScreenBaseShowInfo
{
    public BaseLockController LockController;
}
