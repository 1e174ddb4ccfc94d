using System;
using UnityEngine;

public static class MonoBehaviourUtils
{
	/// <summary>
	/// Extension on Transform that looks up a child by the given name.
	/// </summary>
	public static Transform FindDeepChild(this Transform parent, string aName)
	{
		return null;
	}

	public static string OriginalName(this UnityEngine.Object gameObject)
	{
		return null;
	}

	/// <summary>
	/// Takes a substring rather than a full name, so more than one child can match.
	/// </summary>
	public static Transform FindChildRecursively(this Transform transform, string subString)
	{
		return null;
	}
}
