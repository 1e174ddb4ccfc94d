using UnityEngine;

public class OpenElectroLockTrigger : LockTriggerBase
{
    [SerializeField]
    private ElectroLockSettings _electroLockSettings;

    protected override void RunLockOpening()
    {
        // The panel is shared, so its data is set before Show, and each run adds another handler
        // to OnLockOpened.
        ElectroLockUI electroLockUI = PanelManager.GetPanelUI<ElectroLockUI>(PanelType.ElectroLock);
        electroLockUI.SetData(_electroLockSettings);
        electroLockUI.Show();
        electroLockUI.OnLockOpened += OpenLock;
    }
}
