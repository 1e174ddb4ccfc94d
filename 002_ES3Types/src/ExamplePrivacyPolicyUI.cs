using UnityEngine.UI;
using UnityEngine;

public class ExamplePrivacyPolicyUI : MonetizationBaseScreen
{
    [SerializeField] private Button showPopupAndCloseButton;
    [SerializeField] private Button removeDataButton;

    public override void Create()
    {
        
    }

    private void InstanceOnOnAccepted()
    {
        
    }
}
