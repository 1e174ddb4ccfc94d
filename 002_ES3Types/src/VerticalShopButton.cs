/*
 * Shows a vertical shop skin button's state only through colours and a hint word, taking the
 * colours from the skin's ColorInfo list. The unlocked state turns on the info panel and shows a
 * TRY hint with colour 2. The used state shows an INFO hint with colour 0, and both states hide
 * the price.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming
public class VerticalShopButton<U, SI> : ShopButtonBase<U, SI>
    where U : SkinsResourcesHandler<U>, new()
    where SI : SkinInfo
{
    #region Events methods

    /// <summary>
    /// This override is empty, so selection gives no visual change on this button.
    /// </summary>
    public override void SwitchSelectionState(bool isSelected)
    {
    }

    public override void SelectButton(bool isManualSelect = false)
    {
        base.SelectButton(isManualSelect);

        // When ColorInfo has no colours, a manual select runs the button's action at once.
        if (isManualSelect && SkinInfo.ColorInfo.Count == 0)
        {
            MakeActionWithButton();
        }
    }

    #endregion


    #region Update methods

    protected override void UpdateButtonUnlocked(bool isOverride = false)
    {
        _infoPanel.gameObject.SetActive(true);

        UpdateButtonHint(HintContentTypes.TRY);

        // ColorInfo needs at least three entries here. The same colour goes both to the root's
        // image and to this button's own image.
        UpdateButtonColors(SkinInfo.ColorInfo[2], SkinInfo.ColorInfo[2]);
        // A null price hides the panel's price image, since SetTextPanel does that for a null
        // text.
        UpdateButtonTextPanel(null);
    }

    protected override void UpdateButtonUsed(bool isOverride = false)
    {
        UpdateButtonHint(HintContentTypes.INFO);

        UpdateButtonColors(SkinInfo.ColorInfo[0], SkinInfo.ColorInfo[0]);
        UpdateButtonTextPanel(null);
    }

    #endregion


    #region Display methods

    private void UpdateButtonHint(HintContentTypes hint)
    {
        // The enum name itself becomes the shown text, so the panel reads TRY or INFO.
        _infoPanel.SetTextPanel(TextPanelTypes.Info, hint.ToString());
    }

    private void UpdateButtonColors(Color background, Color skin)
    {
        _buttomRoot.GetComponent<Image>().color = background;
        GetComponent<Image>().color = skin;
    }

    private void UpdateButtonTextPanel(string price)
    {
        _infoPanel.SetTextPanel(TextPanelTypes.PriceMainCurrency, price);
    }

    #endregion
}

public enum HintContentTypes
{
    TRY,
    INFO
}
