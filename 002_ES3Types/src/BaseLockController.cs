using System;
using UnityEngine;

/// <summary>
/// Base of the lock panels (FingerPrintLockController); raises the remaining game time each tick.
/// </summary>
public abstract class BaseLockController : MonoBehaviour
{
	public event Action<float> OnGameTimeChanged;

	protected void RaiseGameTimeChanged(float time)
	{
		OnGameTimeChanged?.Invoke(time);
	}
}
