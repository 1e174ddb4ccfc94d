using UnityEngine;

public class OpenFingerPrintLockTrigger : LockTriggerBase
{
    [SerializeField]
    private FingerPrintLockSettings _lockSettings;

    protected override void RunLockOpening()
    {
        // The shared panel gets this lock's settings before Show; its OnLockOpened handlers are
        // dropped once the result is raised.
        FingerPrintLockController fingerPrintLockUI = ScreensManager.Instance.GetScreen<FingerprintLockScreen>().LockController;
        fingerPrintLockUI.SetSettings(_lockSettings);
        fingerPrintLockUI.Show();
        fingerPrintLockUI.OnLockOpened += OpenLock;
    }
}
