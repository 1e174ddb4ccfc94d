/*
 * Options for showing a screen; it carries only a flag for whether to animate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenBaseShowInfo
{
    public bool ShouldShowWithAnimation;
}
