/*
 * Rebinds a target renderer to a skeleton by copying the origin renderer's bone list. Each bone is
 * swapped for the same-named transform under the skeleton root.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinnedMeshRendererFixer : MonoBehaviour
{
    [SerializeField]
    private Transform _skeletonRoot;

    [SerializeField]
    private SkinnedMeshRenderer _targetRenderer;

    [SerializeField]
    private SkinnedMeshRenderer _originRenderer;

    [SerializeField]
    private List<Transform> _ignoredBones;

    private Dictionary<string, Transform> _allBones;

    private Dictionary<string, Transform> AllBones
    {
        get
        {
            // Built once from every transform under the root, inactive ones included.
            // Dictionary.Add throws if two transforms share a name, and a later skeleton change is
            // not picked up.
            if(this._allBones == null)
            {
                Transform[] bonesRecursive = this._skeletonRoot.GetBonesRecursive();
                this._allBones = new Dictionary<string, Transform>();
                foreach(Transform bone in bonesRecursive)
                    this._allBones.Add(bone.name, bone);
            }
            return this._allBones;
        }
    }



    [ContextMenu("Fix")]
    private void Fix()
    {
        this._targetRenderer.ReplaceBones(this._originRenderer, this.AllBones);
    }

    /// <summary>
    /// Runs Fix on every inspector change.
    /// </summary>
    private void OnValidate()
    {
        this.Fix();
    }
}
