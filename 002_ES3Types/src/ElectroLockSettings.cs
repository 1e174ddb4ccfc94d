using System;

/// <summary>
/// Settings of the electro lock: the indicator materials of each connector type.
/// </summary>
[Serializable]
public class ElectroLockSettings : BaseLockSettings
{
	public ElectroLockSettingsInfo[] Infos;
}
