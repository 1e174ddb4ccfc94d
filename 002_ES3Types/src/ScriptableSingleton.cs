/*
 * Loads one shared asset per subclass from Resources, named after the type, on first Instance
 * access. The Lazy caches that result, including null.
 */
using System;
using UnityEngine;

public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableSingleton<T>
{
	public static T Instance
	{
		get
		{
			return instance.Value;
		}
	}

	protected static string ScriptableName
	{
		get
		{
			return typeof(T).Name;
		}
	}

	private static T LoadScriptableObject()
	{
		return Resources.Load<T>(ScriptableName);
	}

	public static Lazy<T> instance = new Lazy<T>(LoadScriptableObject);
}
