/*
 * Creatable settings asset whose back end is a new EditorAnalyticsImplementation, cached by the
 * base class.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EditorAnalyticsSettings", menuName = "PlatformAnalyticsSettings/EditorAnalyticsSettings")]
public class EditorAnalyticsSettings : AnalyticsSettingsBase
{
    protected override IAnalyticsImplementation NewImplementation
    {
        get { return new EditorAnalyticsImplementation(); }
    }
}
