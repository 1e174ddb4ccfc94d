using UnityEngine;

public class OpenSimpleLockTrigger : LockTriggerBase
{
    [SerializeField]
    private SimpleLockSettings _simpleLockSettings;

    protected override void RunLockOpening()
    {
        // The shared panel gets this lock's settings before Show; its OnLockOpened handlers are
        // dropped once the result is raised.
        SimpleLockController simpleLockUI = ScreensManager.Instance.GetScreen<SimpleLockScreen>().LockController;
        simpleLockUI.SetSettings(_simpleLockSettings);
        simpleLockUI.Show();
        simpleLockUI.OnLockOpened += OpenLock;
    }
}
