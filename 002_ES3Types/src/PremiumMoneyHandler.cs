using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Premium currency handler; its balance is saved under its own key.
/// </summary>
public class PremiumMoneyHandler : CurrencyHandler<PremiumMoneyHandler>
{
	protected override string SaveKey => "PremiumMoneyBalance";
}
