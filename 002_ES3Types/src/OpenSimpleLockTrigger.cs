using UnityEngine;

public class OpenSimpleLockTrigger : LockTriggerBase
{
    [SerializeField]
    private SimpleLockSettings _simpleLockSettings;

    protected override void RunLockOpening()
    {
        // The shared panel gets this lock's settings before Show; each run subscribes OpenLock
        // once more.
        SimpleLockUI simpleLockUI = PanelManager.GetPanelUI<SimpleLockUI>(PanelType.SimpleLock);
        simpleLockUI.SetData(_simpleLockSettings);
        simpleLockUI.Show();
        simpleLockUI.OnLockOpened += OpenLock;
    }
}
