using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View for a single idle card, bound to its IdleCard through InitCard.
/// </summary>
public class IdleCardUi : MonoBehaviour
{
    /// <summary>
    /// Assigned in code, not in the inspector.
    /// </summary>
    [HideInInspector]
    public IdleCard cardData;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Text headerText;
    [SerializeField]
    private Text levelInfoText;
    [SerializeField]
    private Text priceText;

    [SerializeField]
    private Image backgroundImage;
    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private GameObjectsSwitcher coinPriceSwitcher;

    public void InitCard(IdleCard data) { }
    public void OnClickButton() { }
    public void UpdateCard() { }
}
