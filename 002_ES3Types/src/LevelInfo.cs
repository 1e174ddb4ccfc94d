/*
 * Links to a level prefab asset. LevelPrefab loads it on first access and caches its CommonLevel
 * component, and Dispose releases the asset.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo : IDisposable
{
	[ResourceLink(typeof(CommonLevel))]
    public AssetLink LevelPrefabAsset;

    private CommonLevel _levelPrefab;
    public CommonLevel LevelPrefab
    {
        get
        {
            if (_levelPrefab == null)
            {
                UnityEngine.Object asset = LevelPrefabAsset.GetAsset();
                // The asset may be a GameObject or a Component; in both cases CommonLevel is read
                // from the owning GameObject.
                _levelPrefab = (asset as GameObject ?? ((Component)asset).gameObject).GetComponent<CommonLevel>();
            }
            return _levelPrefab;
        }
    }

    public string Name => LevelPrefabAsset.Name;

	public void Dispose() => LevelPrefabAsset.Release();
}
