/// <summary>
/// Mutable two-item holder; both items can be reassigned after construction.
/// </summary>
public class Pair<T, U>
{
	public T Item1 { get; set; }

	public U Item2 { get; set; }

	public override string ToString()
	{
		return null;
	}

	public int Length
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// Read-only positional access; items come back boxed as object, so callers must cast.
	/// </summary>
	public object this[int index]
	{
		get
		{
			return null;
		}
	}
}
