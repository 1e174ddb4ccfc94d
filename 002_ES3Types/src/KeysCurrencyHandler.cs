using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Currency handler for keys; the save key property currently returns null.
/// </summary>
public class KeysCurrencyHandler : CurrencyHandler<KeysCurrencyHandler>
{
	protected override string SaveKey => null;
}
