/*
 * Binds one IdleCard to its widgets. InitCard stores the card, sets the header from the static
 * data, routes button clicks into IdleCard.TryBuyCard and then draws the card. UpdateCard redraws
 * it from the dynamic data whenever asked. InitCard must run before any click or UpdateCard, since
 * both read cardData.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdleCardUi : MonoBehaviour
{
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

    public void InitCard(IdleCard data)
    {
        cardData = data;
        headerText.text = data.staticData.headerText;
        // Removing before adding keeps a single listener when InitCard runs again.
        button.onClick.RemoveListener(OnClickButton);
        button.onClick.AddListener(OnClickButton);
        UpdateCard();
    }

    public void OnClickButton() { cardData.TryBuyCard(); }

    /// <summary>
    /// Shows level and price; a locked or maxed card takes its disabled look, and the coin price
    /// shows only while the card can be bought.
    /// </summary>
    public void UpdateCard()
    {
        var update = cardData.dynamicData.GetUpdateData();
        var isEnabled = update.state == IdleCardStates.Unlocked;
        // The controller's format string receives the level text as its first argument, e.g. "Lv
        // {0}" with level 3 gives "Lv 3".
        levelInfoText.text = string.Format(IdleController.Instance.gameData.LevelFormatText, update.levelText);
        priceText.text = update.priceText;
        backgroundImage.sprite = isEnabled ? cardData.staticData.background : cardData.staticData.disabledBackground;
        iconImage.sprite = isEnabled ? cardData.staticData.icon : cardData.staticData.disabledIcon;
        // Only LockedMax disables the button, so clicks in any other state still reach TryBuyCard.
        button.interactable = update.state != IdleCardStates.LockedMax;
        coinPriceSwitcher.Switch(update.state != IdleCardStates.LockedMax);
    }
}
