/*
 * Screen that closes itself when any configured close button is clicked, adding the listeners on
 * show and removing them on hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBase : ScreenBase {
    [SerializeField] private Button[] closeButtons;

    public override void Show() {
        foreach (var btn in closeButtons)
            btn.onClick.AddListener(CloseButtonClicked);

        base.Show();
    }

    public override void Hide(ScreenBaseHideInfo data = null) {
        foreach (var btn in closeButtons)
            btn.onClick.RemoveListener(CloseButtonClicked);

        base.Hide(data);
    }

    protected void ClosePopup() {
        Hide(new ScreenBaseHideInfo { IsClosed = true });
    }

    /// <summary>
    /// Virtual so subclasses can change what a click does; the default hides with IsClosed set.
    /// </summary>
    protected virtual void CloseButtonClicked() {
        ClosePopup();
    }
}
