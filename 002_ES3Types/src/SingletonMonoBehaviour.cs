/*
 * Lazily builds one persistent component instance on first Instance access. It instantiates the
 * Resources prefab at "Prefabs/" plus the type name, or adds the component to a new GameObject
 * when no prefab exists. It then keeps the instance across scene loads and initializes it before
 * returning it.
 */
using System;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour, IInitable where T : MonoBehaviour, IInitable, new()
{
	public static T Instance
	{
		get
		{
			return instance.Value;
		}
	}

	public static bool IsInitialized
	{
		get
		{
			// Reports whether the instance exists without creating it, unlike Instance.
			return instance.IsValueCreated;
		}
	}

	private static T CreateGameObject()
	{
		T prefab = Resources.Load<T>(ResourcesPath + typeof(T).Name);
		T created = prefab != null ? Instantiate(prefab) : new GameObject(typeof(T).Name).AddComponent<T>();
		DontDestroyOnLoad(created.gameObject);
		created.Initialize();
		return created;
	}

	protected virtual void Start()
	{
	}

	public virtual void Initialize()
	{
	}

	public virtual void DummyCall()
	{
	}

	private const string ResourcesPath = "Prefabs/";

	private static readonly Lazy<T> instance = new Lazy<T>(CreateGameObject);
}
