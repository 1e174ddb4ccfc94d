/*
 * Extension helpers for Transform hierarchies and engine object names. Both child searches are
 * depth-first. Each direct child is tested before its own subtree, the starting transform is never
 * tested, and null is returned when nothing matches.
 */
using System;
using UnityEngine;

public static class MonoBehaviourUtils
{
	/// <summary>
	/// A match deep under an earlier sibling wins over an exact match on a later sibling.
	/// </summary>
	public static Transform FindDeepChild(this Transform parent, string aName)
	{
		foreach (Transform child in parent)
		{
			if (child.name == aName)
				return child;
			Transform result = child.FindDeepChild(aName);
			if (result != null)
				return result;
		}
		return null;
	}

	/// <summary>
	/// True for a missing or destroyed engine object.
	/// </summary>
	public static bool IsNull(this UnityEngine.Object obj)
	{
		return obj == null;
	}

	public static string OriginalName(this UnityEngine.Object gameObject)
	{
		// Removes every "(Clone)" and then trims, so "Enemy (Clone)" and "Enemy(Clone)(Clone)"
		// both give "Enemy".
		return gameObject.name.Replace("(Clone)", "").Trim();
	}

	public static Transform FindChildRecursively(this Transform transform, string subString)
	{
		foreach (Transform child in transform)
		{
			if (child.name.Contains(subString))
				return child;
			Transform result = child.FindChildRecursively(subString);
			if (result != null)
				return result;
		}
		return null;
	}
}
