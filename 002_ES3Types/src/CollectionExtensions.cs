using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random picks over lists and arrays, on the engine's random generator.
/// </summary>
public static class CollectionExtensions
{
    /// <summary>
    /// Reorders the items in place (Fisher–Yates).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }

    /// <summary>
    /// One item picked at random; an empty list throws.
    /// </summary>
    public static T GetRandomItem<T>(this IList<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }
}
