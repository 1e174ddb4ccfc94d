using UnityEngine;

public class OpenElectroLockTrigger : LockTriggerBase
{
    [SerializeField]
    private ElectroLockSettings _electroLockSettings;

    protected override void RunLockOpening()
    {
        // The panel is shared, so its data is set before Show; its OnLockOpened handlers are
        // dropped once the result is raised.
        ElectroLockController electroLockUI = ScreensManager.Instance.GetScreen<ElectroLockScreen>().LockController;
        electroLockUI.SetSettings(_electroLockSettings);
        electroLockUI.Show();
        electroLockUI.OnLockOpened += OpenLock;
    }
}
