/*
 * Options for hiding a screen: flags for animation and UI unblocking, a closed state, a preferred
 * next screen and two callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenBaseHideInfo {
    public bool IsCreationHide;
    public bool ShouldHideWithAnimation;
    public bool ShouldUnBlockUiOnHide;
    public bool IsClosed;
    public ScreenBase NewPreferableScreen;
    public System.Action OnHideScreenCallback;
    public System.Action OnCompleteCallback;
}
