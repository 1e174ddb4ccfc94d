using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Currency handler for keys; its balance is saved under its own key.
/// </summary>
public class KeysCurrencyHandler : CurrencyHandler<KeysCurrencyHandler>
{
	protected override string SaveKey => "KeysBalance";
}
