// Stand-in for iTween's iTweenEvent (iTween Visual Editor): a component naming one tween set up in the
// editor. GetEvent finds it on an object by name and Play counts the plays; no motion is made here, as
// the tween's settings are editor data that is not shipped.
using System;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public string tweenName = "";

    public int PlayCount { get; private set; }

    public static iTweenEvent GetEvent(GameObject obj, string tweenName)
    {
        foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
            if (e.tweenName == tweenName) return e;
        throw new ArgumentException($"No tween named '{tweenName}' on '{obj.name}'");
    }

    public void Play()
    {
        PlayCount++;
    }
}
