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

    private Sprite _priceSprite;

    public RectTransform RectTransform => _rectTransform;

    public void ChangeShowState(bool isShown)
    {
        gameObject.SetActive(isShown);
    }

    /// <summary>
    /// A null text hides the info text or the price image. PriceMainCurrency and PricePremiumCurrency put
    /// back the price image's own sprite, and only PriceAds puts in _adsSprite. Any other type changes nothing.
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
        
        // A null sprite puts back the sprite the image had before the ads sprite, so that one does
        // not stay on a coin or in-app price.
        if (_imagePrice.sprite != _adsSprite) _priceSprite = _imagePrice.sprite;
        _imagePrice.sprite = sprite != null ? sprite : _priceSprite;
        _textPrice.text = text;
    }
}
