/*
 * Serializable pair of a skin id and its progress, used both as the skins handler's resource data
 * and as one saved progress entry.
 */
using System;
using UnityEngine;

[Serializable] public struct SkinValue
{
    #region Fields

    public string SkinId;

    [HideInInspector]
    public SkinProgressInfo Progress;

    #endregion

    #region Constructors

    public SkinValue(string skinId = "")
    {
        SkinId = skinId;
        Progress = new SkinProgressInfo();
    }

    /// <summary>
    /// Leaves the id null; UnlockRandom uses this form to carry only a progress amount.
    /// </summary>
    public SkinValue(int value, SkinGetType type)
    {
        SkinId = default;
        Progress = new SkinProgressInfo(value, type);
    }

    #endregion
}
