using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExampleProgressController : ProgressBarController
{
    /// <summary>
    /// Progress is kept in PlayerPrefs under "HealCount", so it persists between sessions.
    /// </summary>
    protected override int CurrentProgress
    {
        get
        {
            return PlayerPrefs.GetInt("HealCount");
        }
        set
        {
            PlayerPrefs.SetInt("HealCount", value);
        }
    }
}
