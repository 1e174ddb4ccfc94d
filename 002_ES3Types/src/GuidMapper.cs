using System;
using System.Collections.Generic;
using UnityEngine;

public static class GuidMapper
{
	/// <summary>
	/// Fixed length of one GUID entry, in characters.
	/// </summary>
	private const int GuidLength = 32;
	
	private static readonly Dictionary<string, string> GuidMap;
	private static bool _isParsed;

	private static string GuidsPath
    {
        get => null;
    }
	
	public static string GuidToAssetPath(string guid)
    {
        return null;
    }

	/// <summary>
	/// Unity calls this once at runtime start-up, before any scene code asks for a path.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	private static void RuntimeInitialize()
	{
	}

	/// <summary>
	/// The callback is optional; callers that don't need to know when parsing ends can pass
	/// nothing.
	/// </summary>
	private static void Parse(Action callback = null)
	{
	}
}
