/*
 * Analytics back end that writes each event to the Unity console; Initialize and ForceSendAll do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorAnalyticsImplementation : IAnalyticsImplementation
{
    public AnalyticsType Type { get { return AnalyticsType.All; } }

    public void Initialize()
    {
    }

    public void SendEvent(string eventName)
    {
        Debug.Log("Analytics event: " + eventName);
    }


    public void SendEvent(string eventName, Dictionary<string, object> dictionary)
    {
        string parameters = string.Empty;
        if (dictionary != null)
        {
            // Each pair becomes "key: value; ", so AdType rewarded and Level 3 log as "AdType:
            // rewarded; Level: 3; ".
            foreach (KeyValuePair<string, object> pair in dictionary)
                parameters += pair.Key + ": " + pair.Value + "; ";
        }
        Debug.Log("Analytics event: " + eventName + " (" + parameters + ")");
    }

    public void ForceSendAll()
    {
    }
}
