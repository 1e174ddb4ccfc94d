/*
 * After the base click handling, triggers a haptic impact of the configured type through the
 * shared taptic manager, skipping it when the type is None.
 */
using UnityEngine;

public class TapticButton : ButtonBase
{
  [SerializeField]
  protected TapticPlugin.ImpactFeedback impactFeedbackType;

  protected override void Click()
  {
    base.Click();
    
    switch (impactFeedbackType)
    {
      case TapticPlugin.ImpactFeedback.None:
      break;
      
      default:
        TapticPlugin.TapticManager.Instance.Impact(impactFeedbackType);
      break;
    }
  }
}
