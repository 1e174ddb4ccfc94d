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
        get => false;
    }

	public string Name
    {
        get => null;
    }

	private Type AssetType
    {
        get => null;
    }
	

	private bool IsResource
    {
        get => false;
    }

	private string ResourcePath
    {
        get => null;
    }

	private string FullPath
    {
        get => null;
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
    }

	public override void LoadAsync(Action callback)
    {
	}
	
	public override void Unload()
    {
    }

	public Object GetAsset()
    {
        return null;
    }

	public void GetAssetAsync(Action<Object> callback)
    {
	}

	public Object GetInstance()
	{
		return null;
	}

	public void GetInstanceAsync(Action<Object> callback)
	{
    }

	/// <summary>
	/// Virtual so that derived links can take over how a resolved asset is stored.
	/// </summary>
	protected virtual void SetAsset(Object asset)
	{
	}
}
