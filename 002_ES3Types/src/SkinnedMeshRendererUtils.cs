using System.Collections.Generic;
using UnityEngine;

public static class SkinnedMeshRendererUtils
{
    public static void ReplaceBones(this SkinnedMeshRenderer target, SkinnedMeshRenderer origin, Dictionary<string, Transform> allBones)
    {
    }
}
