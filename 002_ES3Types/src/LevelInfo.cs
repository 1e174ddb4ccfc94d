using System;
using UnityEngine;

[Serializable]
public class LevelInfo : IDisposable
{
	[ResourceLink(typeof(LevelBase))]
    public AssetLink LevelPrefabAsset;

    private LevelBase _levelPrefab;
    public LevelBase LevelPrefab
    {
        get { return _levelPrefab; }
    }

	/// <summary>
	/// Releases the linked asset, so LevelPrefabAsset must be assigned before Dispose.
	/// </summary>
	public void Dispose() => LevelPrefabAsset.Release();
}
