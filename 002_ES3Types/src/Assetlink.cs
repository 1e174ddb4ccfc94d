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
        get => _name ?? (_name = System.IO.Path.GetFileName(ResourcePath));
    }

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
        get => _resourcePath ?? (_resourcePath = IsResource ? FullPath.Substring(FullPath.IndexOf(ResourceFolder) + ResourceFolder.Length).RemovePathExtension() : null);
    }

	private string FullPath
    {
        get => _fullPath ?? (_fullPath = GuidMapper.GuidToAssetPath(AssetGuid));
    }

	public AssetLink(Object asset)
	{
		// The asset is dereferenced at once, so a null asset throws here; the GUID, name and
		// runtime type are all captured at construction time.
		AssetGuid = asset.GetAssetGuid();
		_name = asset.name;
		_assetType = asset.GetType();
	}

	public override void Load()
    {
		if (!IsLoaded && IsResource) SetAsset(Resources.Load(ResourcePath, AssetType));
    }

	public override void LoadAsync(Action callback)
    {
		if (IsLoaded || !IsResource)
		{
			callback?.Invoke();
			return;
		}
		var request = Resources.LoadAsync(ResourcePath, AssetType);
		void Done(AsyncOperation operation)
		{
			SetAsset(request.asset);
			callback?.Invoke();
		}
		if (request.isDone) Done(request);
		else request.completed += Done;
	}
	
	public override void Unload()
    {
		_loadedAsset = null;
    }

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
		var asset = GetAsset();
		return asset != null ? Object.Instantiate(asset) : null;
	}

	public void GetInstanceAsync(Action<Object> callback)
	{
		GetAssetAsync(asset => callback?.Invoke(asset != null ? Object.Instantiate(asset) : null));
    }

	/// <summary>
	/// Virtual so that derived links can take over how a resolved asset is stored.
	/// </summary>
	protected virtual void SetAsset(Object asset)
	{
		_loadedAsset = asset;
	}
}
