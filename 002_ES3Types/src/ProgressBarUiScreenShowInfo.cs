/// <summary>
/// Shows the simple lock's screen; the crank dial follows its lock.
/// </summary>
public class ProgressBarUiScreenShowInfo : LockScreenShowInfo
{
    public ScreenBase RootScreen;

    public new SimpleLockController LockController => (SimpleLockController)base.LockController;

    public ProgressBarUiScreenShowInfo(SimpleLockController lockController)
    {
        base.LockController = lockController;
    }
}
