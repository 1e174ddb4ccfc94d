using UnityEngine;

public class OpenFingerPrintLockTrigger : LockTriggerBase
{
    [SerializeField]
    private FingerPrintLockSettings _lockSettings;

    protected override void RunLockOpening()
    {
        // The shared panel gets this lock's settings before Show; every run adds one more
        // OnLockOpened handler.
        FingerPrintLockUI fingerPrintLockUI = PanelManager.GetPanelUI<FingerPrintLockUI>(PanelType.FingerPrintLock);
        fingerPrintLockUI.SetData(_lockSettings);
        fingerPrintLockUI.Show();
        fingerPrintLockUI.OnLockOpened += OpenLock;
    }
}
