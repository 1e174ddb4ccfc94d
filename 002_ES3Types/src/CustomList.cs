using System;

/// <summary>
/// A list that keeps its buffer: FastClear only resets the count, Dispose drops the buffer.
/// </summary>
public class CustomList<T> : IDisposable
{
    private T[] _items;

    private int _count;

    public CustomList(int capacity)
    {
        _items = new T[Math.Max(capacity, 1)];
    }

    public void Add(T item)
    {
        if (_count == _items.Length)
        {
            Array.Resize(ref _items, _items.Length * 2);
        }

        _items[_count++] = item;
    }

    public void FastClear()
    {
        _count = 0;
    }

    public void Dispose()
    {
        _items = Array.Empty<T>();
        _count = 0;
    }
}
