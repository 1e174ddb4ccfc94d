/*
 * Extends the switchable image so that each refresh also swaps a label's text and color between
 * their enabled and disabled values, after the base element switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchableUiButton : SwitchableUiImage
{
  [SerializeField]
  private Text _text;
  [SerializeField]
  private string _enabledText;
  [SerializeField]
  private string _disabledText;
  [SerializeField]
  private Color _enabledColor;
  [SerializeField]
  private Color _disabledColor;
  public override void Refresh(bool isActive)
  {
    base.Refresh(isActive);
    _text.text = isActive ? _enabledText : _disabledText;
    _text.color = isActive ? _enabledColor : _disabledColor;
  }
}
