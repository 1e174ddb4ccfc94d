/*
 * Skin reward tied to a serialized skin info asset of type SI, which it returns through the
 * SkinInfo override; each subclass names its skin type.
 */
using System;
using UnityEngine;

[Serializable] public abstract class SkinRewardSOBase<U, SI> : SkinRewardSO<U> where SI : SkinInfo  where U : SkinsResourcesHandler<U>, new()
{
    #region Fields

    [SerializeField] private SI _skinInfo;

    #endregion

    #region Properties

    public abstract string SkinType { get; }

    public override SkinInfo SkinInfo => _skinInfo;

    #endregion
}
