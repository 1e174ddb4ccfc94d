/*
 * Popup that takes its accept callback and texts from PrivacyPolicyPopupInfo and keeps the accept
 * button hidden and disabled until the toggle is on. Listeners added in Initialize are removed in
 * Hide, so each show cycle attaches them once.
 */
using UnityEngine.UI;
using UnityEngine;

public class PrivacyPolicyPopup : PopupBase
{
    [SerializeField] private Toggle acceptToggle;
    [SerializeField] private Button acceptButton;
    [SerializeField] private Text[] policyTexts;
    private System.Action acceptCallback;

    public override void Initialize(ScreenBaseShowInfo data)
    {
        base.Initialize(data);
        PrivacyPolicyPopupInfo info = data as PrivacyPolicyPopupInfo;
        if (info != null)
        {
            acceptCallback = info.AcceptCallback;
            // Only as many texts as both arrays hold are copied; e.g. 3 labels and 2 texts fill
            // labels 0 and 1.
            for (int i = 0; i < Mathf.Min(policyTexts.Length, info.Texts.Length); i++)
            {
                policyTexts[i].text = info.Texts[i];
            }
        }

        acceptToggle.isOn = false;
        acceptToggle.onValueChanged.AddListener(OnAcceptValueChanged);
        acceptButton.onClick.AddListener(OnAccepted);
        SwitchAcceptButtonAvailability(false);
    }

    public override void Show()
    {
        base.Show();
        // Re-syncs the button with the toggle state on each show.
        SwitchAcceptButtonAvailability(acceptToggle.isOn);
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        acceptToggle.onValueChanged.RemoveAllListeners();
        acceptButton.onClick.RemoveAllListeners();
        base.Hide(data);
    }

    private void SwitchAcceptButtonAvailability(bool isAvailable)
    {
        acceptButton.interactable = isAvailable;
        acceptButton.gameObject.SetActive(isAvailable);
    }

    private void OnAcceptValueChanged(bool isAccepted)
    {
        SwitchAcceptButtonAvailability(isAccepted);
    }

    private void OnAccepted()
    {
        acceptCallback?.Invoke();
    }
}
