/*
 * Screen with two buttons: one asks PrivacyPolicyManager to check the policy, which may show the
 * popup, then closes this screen; the other clears the stored acceptance. Acceptance is logged
 * through the manager's event.
 */
using UnityEngine.UI;
using UnityEngine;

public class ExamplePrivacyPolicyUI : MonetizationBaseScreen
{
    [SerializeField] private Button showPopupAndCloseButton;
    [SerializeField] private Button removeDataButton;

    public override void Create()
    {
        base.Create();
        showPopupAndCloseButton.onClick.AddListener(() =>
        {
            PrivacyPolicyManager.Instance.CheckPrivacyPolicy<PrivacyPolicyPopup>();
            OnCloseButtonClicked();
        });
        removeDataButton.onClick.AddListener(PrivacyPolicyManager.Instance.RemoveData);
        PrivacyPolicyManager.Instance.OnAccepted += InstanceOnOnAccepted;
    }

    private void InstanceOnOnAccepted()
    {
        Debug.Log("Privacy policy accepted");
    }
}
