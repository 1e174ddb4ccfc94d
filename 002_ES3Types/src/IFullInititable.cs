using System;

/// <summary>
/// Set up with Initialize and torn down with Dispose by its owner.
/// </summary>
public interface IFullInititable : IInitable, IDisposable
{
}
