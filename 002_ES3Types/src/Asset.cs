/*
 * Contract for a loadable resource; disposing simply unloads it, and Copy returns null unless a
 * subclass overrides it.
 */
using System;

public abstract class Asset : IDisposable
{
    public abstract bool IsLoaded { get; }
    public abstract void Load();
    public abstract void LoadAsync(Action callback);
    public abstract void Unload();

    public virtual Asset Copy
    {
        get { return null; }
    }

    public void Dispose()
    {
        Unload();
    }
}
