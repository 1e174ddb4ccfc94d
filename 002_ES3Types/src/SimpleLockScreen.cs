using UnityEngine;

/// <summary>
/// The simple lock's screen: its lock, the crank dial and, from LockScreenBase, the skip button.
/// </summary>
public class SimpleLockScreen : LockScreenBase
{
    [SerializeField] private SimpleLockController _lockController;
    [SerializeField] private ProgressBarUiController _progressBar;

    public SimpleLockController LockController => _lockController;
}
