/*
 * Sets an Image's color, sprite or both according to flag bits. Each bit picks its enabled or
 * disabled value. SetupCustomSprites only replaces the stored sprites, so they show on the next
 * SwitchActivity call.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public class SwitchableUiImageElement : SwitchableUiElementBase
{
  [SerializeField]
  private Image _image;
  [SerializeField]
  private SwitchType _type;
  [SerializeField]
  private Color _enableColor;
  [SerializeField]
  private Color _disableColor;

  [SerializeField]
  private Sprite _enableSprite;
  [SerializeField]
  private Sprite _disableSprite;

  public SwitchType Type => _type;
  public Image Image => _image;

  public void SetupCustomSprites(Sprite enableSprite, Sprite disableSprite)
  {
    _enableSprite = enableSprite;
    _disableSprite = disableSprite;
  }

  public override void SwitchActivity(bool isActive)
  {
    if ((_type & SwitchType.Color) != 0)
    {
      _image.color = isActive ? _enableColor : _disableColor;
    }
    if ((_type & SwitchType.Sprite) != 0)
    {
      _image.sprite = isActive ? _enableSprite : _disableSprite;
    }
  }

  #region Editor

  protected override void OnValidate()
  {
    base.OnValidate();
    
    if (_image == null)
    {
      _image = GetComponent<Image>();
    }
  }

  #endregion
  
  /// <summary>
  /// The implicit values are None=0, Color=1 and Sprite=2, so choosing Color|Sprite (3) switches
  /// both, and None switches nothing.
  /// </summary>
  [Flags]
  public enum SwitchType
  {
    None,
    Color,
    Sprite
  }

}
