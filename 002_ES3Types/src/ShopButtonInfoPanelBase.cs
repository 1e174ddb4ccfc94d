using TMPro;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
// ReSharper disable once InconsistentNaming
public class ShopButtonInfoPanelBase : MonoBehaviour
{
    [SerializeField] private Text _textInfo;
    [SerializeField] private Text _textPrice;
    [SerializeField] private Image _imagePrice;
    [SerializeField] private Button _button;
    [SerializeField] private Image _buttonImage;
    [SerializeField] private Sprite _adsSprite;

    [SerializeField] private RectTransform _rectTransform;

    public RectTransform RectTransform => _rectTransform;

    public void ChangeShowState(bool isShown)
    {
        gameObject.SetActive(isShown);
    }

    /// <summary>
    /// A null text hides the info text or the price image. PriceMainCurrency and PricePremiumCurrency keep
    /// the price image's current sprite, and only PriceAds puts in _adsSprite. Any other type changes nothing.
    /// </summary>
    public void SetTextPanel(TextPanelTypes type, string text)
    {
        switch (type)
        {
            case TextPanelTypes.Info:
                SetTextInfo(text);
                break;
            case TextPanelTypes.PriceMainCurrency:
                SetTextPrice(text, null);
                break;
            case TextPanelTypes.PriceAds:
                SetTextPrice(text, _adsSprite);
                break;
            case TextPanelTypes.PricePremiumCurrency:
                SetTextPrice(text, null);
                break;
        }
    }

    private void SetTextInfo(string text)
    {
        if (text == null)
        {
            _textInfo.gameObject.SetActive(false);
            return;
        }
        
        _textInfo.gameObject.SetActive(true);
        _textInfo.text = text;
    }

    private void SetTextPrice(string text, Sprite sprite)
    {
        
        if (text == null)
        {
            _imagePrice.gameObject.SetActive(false);
            return;
        }
        
        _imagePrice.gameObject.SetActive(true);
        
        // A null sprite keeps whatever sprite was set last, so the ads sprite stays shown until
        // another sprite replaces it.
        if (sprite != null) _imagePrice.sprite = sprite;
        _textPrice.text = text;
    }
}
