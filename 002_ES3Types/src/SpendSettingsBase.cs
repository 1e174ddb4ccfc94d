using System;

using UnityEngine;

/// <summary>
/// Base for a way of paying for something; subclasses supply the label text, whether spending is
/// possible now, and the spend itself.
/// </summary>
public abstract class SpendSettingsBase : ScriptableObject, IFullInititable, IInitable, IDisposable
{
	public event Action OnRefresh;

	public abstract string Text { get; }

	public abstract bool CanSpend { get; }

	public int SpendOffsetMultiplier { get; set; }

	public virtual void Initialize()
	{
	}

	public virtual void Dispose()
	{
	}

	/// <summary>
	/// The callback receives true or false as the outcome of the spend attempt.
	/// </summary>
	public virtual void TrySpend(Action<bool> callback)
	{
	}

	protected void InvokeRefresh()
	{
	}
}
