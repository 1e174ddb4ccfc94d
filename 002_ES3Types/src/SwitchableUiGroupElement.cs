/*
 * Forwards one on/off switch to every listed element in list order, so a group can hold single
 * elements or other groups.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchableUiGroupElement : SwitchableUiElementBase
{
  [SerializeField]
  private List<SwitchableUiElementBase> _switchableUiElements;
  public override void SwitchActivity(bool isActive)
  {
    foreach (var element in _switchableUiElements)
    {
      element.SwitchActivity(isActive);
    }
  }
}
