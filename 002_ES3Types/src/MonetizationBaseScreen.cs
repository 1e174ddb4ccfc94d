using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for monetization screens with a shared close button, which goes back to the screen they
/// were opened from (the hub).
/// </summary>
public class MonetizationBaseScreen : ScreenBase
{
    [SerializeField]
    private Button closeButton;

    public override void Create() { base.Create(); closeButton.onClick.AddListener(OnCloseButtonClicked); }
    public override void Show() { base.Show(); }
    public override void Hide([Optional] ScreenBaseHideInfo data) { base.Hide(data); }
    protected void OnCloseButtonClicked() { ScreensManager.Instance.SwitchToPreviousScreen(); }
}
