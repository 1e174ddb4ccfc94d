using System;
using UnityEngine;

/// <summary>
/// Helpers ScreensManager uses on the screens it loads.
/// </summary>
public static class ScreenUtils
{
    /// <summary>
    /// Stretches the rect over its parent.
    /// </summary>
    public static void SetSizeToParent(this RectTransform rectTransform)
    {
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// The asset name of a screen type: its prefab is named after it.
    /// </summary>
    public static string GetConvertedName(this Type type)
    {
        return type.Name;
    }
}
