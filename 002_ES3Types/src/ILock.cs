/*
 * Lock that raises OpenLockEvent with two boolean flags.
 */
using System;

public interface ILock
{
	event Action<bool, bool> OpenLockEvent;
}
