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

    /// <summary>
    /// A null text hides the info text or the price image. COINS and IN_APP keep the price image's
    /// current sprite, and only ADS puts in _adsSprite. Any other type changes nothing.
    /// </summary>
    public void SetTextPanel(TextPanelTypes type, string text)
    {
        switch (type)
        {
            case TextPanelTypes.INFO:
                SetTextInfo(text);
                break;
            case TextPanelTypes.COINS:
                SetTextPrice(text, null);
                break;
            case TextPanelTypes.ADS:
                SetTextPrice(text, _adsSprite);
                break;
            case TextPanelTypes.IN_APP:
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
