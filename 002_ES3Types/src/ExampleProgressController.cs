using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExampleProgressController : ProgressBarController
{
    /// <summary>
    /// Progress is kept in Prefs.HealCount, so it persists between sessions.
    /// </summary>
    protected override int CurrentProgress
    {
        get
        {
            return Prefs.HealCount;
        }
        set
        {
            Prefs.HealCount = value;
        }
    }
}
