// Stand-in for Unity.Linq (LINQ to GameObject): traversal of the real Transform tree. The game walks a
// Transform's children and reads them as Transforms.
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Linq
{
    public static class GameObjectExtensions
    {
        // Direct children in sibling order, read when enumerated.
        public static IEnumerable<Transform> Children(this Transform origin)
        {
            for (int i = 0; i < origin.childCount; i++) yield return origin.GetChild(i);
        }
    }
}
