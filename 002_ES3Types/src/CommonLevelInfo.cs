/*
 * Loads a level's prefab component from an asset link on first use and caches it. Refresh drops
 * the cache when the link's Guid changes or when forced. Dispose destroys the loaded object,
 * assets included, and forgets the Guid.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonLevelInfo
{
	public CommonLevel LevelPrefab
	{
		get
		{
			if (this._levelPrefab == null)
			{
				// The link loads the prefab's object; the level is its component.
				UnityEngine.Object asset = this.LevelPrefabAsset.GetAsset();
				this._levelPrefab = (asset as GameObject ?? ((Component)asset).gameObject).GetComponent<CommonLevel>();
			}
			return this._levelPrefab;
		}
	}

	public void Dispose()
	{
		if (this._levelPrefab != null)
		{
			UnityEngine.Object.DestroyImmediate(this._levelPrefab.gameObject, true);
		}
		this._lastGuid = null;
	}

	public void Refresh(bool isForce = false)
	{
		if (isForce)
		{
			this._lastGuid = null;
		}
		// A null _lastGuid always counts as a change, so the first Refresh after construction or
		// Dispose clears the cache.
		if (this._lastGuid == null || this._lastGuid != this.LevelPrefabAsset.Guid)
		{
			this._lastGuid = this.LevelPrefabAsset.Guid;
			this._levelPrefab = null;
		}
	}

	[Enum(typeof(LevelTypes))]
	public string Type;

	[ResourceLink]
	public AssetLink LevelPrefabAsset;

	private string _lastGuid;

	private CommonLevel _levelPrefab;
}
