/*
 * Sets a Text's color, string or both according to flag bits, choosing the enabled or disabled
 * value for each. It mirrors the image element.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwitchableUiTextElement : SwitchableUiElementBase
{
  [SerializeField]
  private Text _text;
  [SerializeField]
  private SwitchType _type;
  [SerializeField]
  private Color _enableColor;
  [SerializeField]
  private Color _disableColor;

  [SerializeField]
  private string _enableText;
  [SerializeField]
  private string _disableText;

  public SwitchType Type => _type;
  public Text Text => _text;

  public override void SwitchActivity(bool isActive)
  {
    if ((_type & SwitchType.Color) != 0)
    {
      _text.color = isActive ? _enableColor : _disableColor;
    }
    if ((_type & SwitchType.Text) != 0)
    {
      _text.text = isActive ? _enableText : _disableText;
    }
  }

  #region Editor

  protected override void OnValidate()
  {
    base.OnValidate();
    
    if (_text == null)
    {
      _text = GetComponent<Text>();
    }
  }

  #endregion
  
  /// <summary>
  /// Values are None=0, Color=1 and Text=2; Color|Text (3) switches both.
  /// </summary>
  [Flags]
  public enum SwitchType
  {
    None,
    Color,
    Text
  }
}
