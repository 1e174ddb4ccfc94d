using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SkinnedMeshRendererUtils
{
    /// <summary>
    /// Gives target the origin's bones, each taken by name from allBones (the skeleton it is put on).
    /// </summary>
    public static void ReplaceBones(this SkinnedMeshRenderer target, SkinnedMeshRenderer origin, Dictionary<string, Transform> allBones)
    {
        target.bones = origin.bones.Select(bone => allBones.TryGetValue(bone.name, out Transform found) ? found : bone).ToArray();
    }

    public static Transform[] GetBonesRecursive(this Transform root)
    {
        return root.GetComponentsInChildren<Transform>(true);
    }
}
