/*
 * Labels the taptic button with the name of its impact feedback type, then runs the base setup.
 */
using UnityEngine;
using UnityEngine.UI;


public class DemoTapticCallButton : TapticButton
{
    [SerializeField]
    private Text _tapticNameText;

    public override void Create()
    {
        _tapticNameText.text = FeedbackUtils.GetFeedbackName(impactFeedbackType);

        base.Create();
    }
}
