using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of UI elements used as a pool: active elements are busy, inactive ones are free.
/// </summary>
public static class UiElementsPoolUtils
{
    /// <summary>
    /// Runs the action on every busy element and returns how many there are.
    /// </summary>
    public static int BusyElementsCount<T>(this List<T> elements, Action<T> action = null) where T : Component
    {
        var count = 0;
        foreach (var element in elements)
        {
            if (!element.gameObject.activeSelf)
                continue;
            action?.Invoke(element);
            count++;
        }
        return count;
    }

    /// <summary>
    /// Activates a free element, or creates one from the prefab under the root.
    /// </summary>
    public static T GetFreeElementOrCreate<T>(this List<T> elements, T prefab, Transform root) where T : Component
    {
        var element = elements.Find(x => !x.gameObject.activeSelf);
        if (element == null)
        {
            element = UnityEngine.Object.Instantiate(prefab, root);
            elements.Add(element);
        }
        element.gameObject.SetActive(true);
        return element;
    }
}
