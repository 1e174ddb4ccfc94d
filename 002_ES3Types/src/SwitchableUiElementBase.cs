/*
 * Base for UI parts turned on or off through SwitchActivity.
 */
using UnityEngine;

public abstract class SwitchableUiElementBase : MonoBehaviour
{
  public abstract void SwitchActivity(bool isActive);

  protected virtual void OnValidate()
  {
  }
}
