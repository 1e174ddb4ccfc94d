/// <summary>
/// A mutable two-item holder. Its indexer returns Item1 for 0 and Item2 for 1 as object, and throws
/// IndexOutOfRangeException for any other index, while Length is fixed at 2.
/// </summary>
public class Pair<T, U>
{
	public T Item1 { get; set; }

	public U Item2 { get; set; }

	public Pair(T item1, U item2)
	{
		Item1 = item1;
		Item2 = item2;
	}

	public override string ToString()
	{
		return "(" + Item1 + ", " + Item2 + ")";
	}

	public int Length
	{
		get
		{
			return 2;
		}
	}

	public object this[int index]
	{
		get
		{
			return index == 0 ? Item1 : index == 1 ? (object)Item2 : throw new System.IndexOutOfRangeException();
		}
	}
}
