/*
 * Creates the single T lazily with its parameterless constructor and calls Initialize once before
 * any caller gets it.
 */
using System;

public class Singleton<T> : IInitable where T : IInitable, new()
{
	public static T Instance
	{
		get
		{
			return instance.Value;
		}
	}

	private static T Create()
	{
		T created = new T();
		created.Initialize();
		return created;
	}

	public virtual void Initialize()
	{
	}

	public void DummyCall()
	{
	}

	protected static Lazy<T> instance = new Lazy<T>(Create);
}
