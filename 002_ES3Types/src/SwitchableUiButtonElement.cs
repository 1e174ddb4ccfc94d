/*
 * Switches a Button in the way chosen in the inspector: its enabled flag, its interactable flag,
 * or its whole GameObject's active state. None, and any other value, leave the button untouched.
 * OnValidate fills in a Button from the same GameObject when none is assigned.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SwitchableUiButtonElement : SwitchableUiElementBase
{
  [SerializeField]
  private Button _button;
  [SerializeField]
  private SwitchType _switchType;

  public override void SwitchActivity(bool isActive)
  {
    switch (_switchType)
    {
      case SwitchType.Enabling:
        _button.enabled = isActive;
        break;
      case SwitchType.Interactable:
        _button.interactable = isActive;
        break;
      case SwitchType.Activity:
        _button.gameObject.SetActive(isActive);
        break;
    }
  }

  #region Editor

  protected override void OnValidate()
  {
    base.OnValidate();
    
    if (_button == null)
    {
      _button = GetComponent<Button>();
    }
  }

  #endregion
  
  
  
  private enum SwitchType
  {
    None,
    Enabling,
    Interactable,
    Activity
  }
}
