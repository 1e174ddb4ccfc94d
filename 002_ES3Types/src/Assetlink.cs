/*
 * Loads an asset by its GUID, using GuidMapper to turn the GUID into a project path, and only
 * through Resources when that path lies in a Resources folder. The full path, resource path, name
 * and type are each worked out on first use and cached. The loaded object is kept in _loadedAsset,
 * which GetAsset, GetInstance and their async forms read after loading. Unload clears it.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

#pragma warning disable 0618

[Serializable]
public class AssetLink : Asset
{
	private const string ResourceFolder = "Resources/";

	public string AssetGuid;

	private string _fullPath;
	private string _resourcePath;
	private string _name;

	private Type _assetType;
	private Object _loadedAsset;

	public override bool IsLoaded
    {
        get => _loadedAsset != null;
    }

	public string Name
    {
        get => _name ??= System.IO.Path.GetFileNameWithoutExtension(FullPath);
    }

	public string AssetName => Name;

	public string Guid => AssetGuid;

	// A link read from data knows no type: the prefab is named after its component.
	private Type AssetType
    {
        get => _assetType ?? (_assetType = Type.GetType(Name ?? "") ?? typeof(GameObject));
    }
	

	private bool IsResource
    {
        get => FullPath != null && FullPath.Contains(ResourceFolder);
    }

	private string ResourcePath
    {
        // A path under a Resources folder is cut after "Resources/" and loses its extension, e.g.
        // "Assets/Game/Resources/Items/Sword.prefab" gives "Items/Sword".
        get => _resourcePath ?? (_resourcePath = IsResource ? FullPath.Substring(FullPath.IndexOf(ResourceFolder) + ResourceFolder.Length).RemovePathExtension() : null);
    }

	private string FullPath
    {
        get => _fullPath ??= GuidMapper.GuidToAssetPath(AssetGuid);
    }

	/// <summary>
	/// The asset must not be null. Name and type come from the object itself, so they don't depend
	/// on the path lookup.
	/// </summary>
	public AssetLink(Object asset)
	{
		AssetGuid = asset.GetAssetGuid();
		_name = asset.name;
		_assetType = asset.GetType();
	}

	public override void Load()
    {
		// A link whose path is outside Resources never loads, so GetAsset returns null for it.
		if (!IsLoaded && IsResource)
			SetAsset(Resources.Load(ResourcePath, AssetType));
    }

	public override void LoadAsync(Action callback)
    {
		if (IsLoaded || !IsResource)
		{
			callback?.Invoke();
			return;
		}
		ResourceRequest request = Resources.LoadAsync(ResourcePath, AssetType);
		Action done = () => { SetAsset(request.asset); callback?.Invoke(); };
		// A request that has already finished runs done at once, so the callback fires in this
		// call.
		if (request.isDone)
			done();
		else
			request.completed += _ => done();
	}
	
	public override void Unload()
    {
		// Resources.UnloadAsset cannot unload GameObjects, so those are only dropped from the
		// cache.
		if (_loadedAsset != null && !(_loadedAsset is GameObject))
			Resources.UnloadAsset(_loadedAsset);
		_loadedAsset = null;
    }

	public void Release() => Unload();

	public Object GetAsset()
    {
		Load();
        return _loadedAsset;
    }

	public void GetAssetAsync(Action<Object> callback)
    {
		LoadAsync(() => callback?.Invoke(_loadedAsset));
	}

	public Object GetInstance()
	{
		Object asset = GetAsset();
		return asset != null ? Object.Instantiate(asset) : null;
	}

	public void GetInstanceAsync(Action<Object> callback)
	{
		GetAssetAsync(asset => callback?.Invoke(asset != null ? Object.Instantiate(asset) : null));
    }

	protected virtual void SetAsset(Object asset)
	{
		_loadedAsset = asset;
	}
}
