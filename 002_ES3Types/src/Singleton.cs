using System;

/// <summary>
/// The new() constraint lets Create build the instance without arguments.
/// </summary>
public class Singleton<T> : IInitable where T : IInitable, new()
{
	public static T Instance
	{
		get
		{
			return default(T);
		}
	}

	private static T Create()
	{
		return default(T);
	}

	public virtual void Initialize()
	{
	}

	/// <summary>
	/// Empty on purpose; calling it through Instance forces creation early.
	/// </summary>
	public void DummyCall()
	{
	}

	protected static Lazy<T> instance;
}
