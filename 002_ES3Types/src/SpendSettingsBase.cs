/*
 * Base settings asset for spending: it loads and saves its serialized fields as JSON under its
 * asset name, and lets subclasses raise a refresh event.
 */
using System;

using UnityEngine;

public abstract class SpendSettingsBase : ScriptableObject, IFullInititable, IInitable, IDisposable
{
	public event Action OnRefresh;

	public abstract string Text { get; }

	public abstract bool CanSpend { get; }

	public int SpendOffsetMultiplier { get; set; }

	private const string SaveFilePath = "SpendSettings.es3";

	public virtual void Initialize()
	{
		// FromJsonOverwrite writes the loaded fields into this existing asset instead of creating
		// a new object.
		JsonUtility.FromJsonOverwrite(SaveSystem.LoadDataValue(SaveFilePath, name, JsonUtility.ToJson(this)), this);
	}

	public virtual void Dispose()
	{
	}

	public virtual void TrySpend(Action<bool> callback)
	{
		// Here the spend reports success at once.
		callback?.Invoke(true);
	}

	protected void InvokeRefresh()
	{
		OnRefresh?.Invoke();
	}

	protected void Save()
	{
		SaveSystem.SaveDataValue(SaveFilePath, name, JsonUtility.ToJson(this));
	}
}
