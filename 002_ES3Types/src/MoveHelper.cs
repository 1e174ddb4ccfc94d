using System.Collections.Generic;
using Unity.Linq;
using UnityEngine;

public static class MoveHelper
{
    /// <summary>
    /// Draws the route through the targets and then the children of the root, closing the loop.
    /// </summary>
    public static void DrawGizmos(Transform root, List<MoveTargetInfo> targets)
    {
        var points = new List<Vector3>();
        foreach (MoveTargetInfo target in targets)
            points.Add(target.Point);
        if (root != null)
            foreach (Transform child in root.Children())
                points.Add(child.position);

        Gizmos.color = Color.yellow;
        for (int i = 0; i < points.Count; i++)
        {
            Gizmos.DrawSphere(points[i], 0.2f);
            Gizmos.DrawLine(points[i], points[(i + 1) % points.Count]);
        }
    }

    public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
    {
        return collection == null || collection.Count == 0;
    }
}
