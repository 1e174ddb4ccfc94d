using System;
using System.Collections.Generic;
using UnityEngine;

public static class GuidMapper
{
	/// <summary>
	/// Fixed length of one GUID entry, in characters.
	/// </summary>
	private const int GuidLength = 32;
	
	private static readonly Dictionary<string, string> GuidMap = new Dictionary<string, string>();
	private static bool _isParsed;

	// A text file in Resources: one line per asset, the GUID followed by the asset's path.
	private static string GuidsPath
    {
        get => "GuidMap";
    }
	
	public static string GuidToAssetPath(string guid)
    {
		if (!_isParsed)
			Parse();
        return guid != null && GuidMap.TryGetValue(guid, out string path) ? path : null;
    }

	/// <summary>
	/// At runtime an asset knows no GUID of its own; it is the entry whose file name is the asset's name.
	/// </summary>
	public static string GetAssetGuid(this UnityEngine.Object asset)
	{
		if (!_isParsed)
			Parse();
		foreach (var pair in GuidMap)
			if (System.IO.Path.GetFileNameWithoutExtension(pair.Value) == asset.name)
				return pair.Key;
		return null;
	}

	/// <summary>
	/// Unity calls this once at runtime start-up, before any scene code asks for a path.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	private static void RuntimeInitialize()
	{
		Parse();
	}

	/// <summary>
	/// The callback is optional; callers that don't need to know when parsing ends can pass
	/// nothing.
	/// </summary>
	private static void Parse(Action callback = null)
	{
		// Each line is one GUID of GuidLength characters followed by the asset's path.
		GuidMap.Clear();
		TextAsset guids = Resources.Load<TextAsset>(GuidsPath);
		if (guids != null)
			foreach (string line in guids.text.Split('\n'))
				if (line.Length > GuidLength)
					GuidMap[line.Substring(0, GuidLength)] = line.Substring(GuidLength).Trim();
		_isParsed = true;
		callback?.Invoke();
	}
}
