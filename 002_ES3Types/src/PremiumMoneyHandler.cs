using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Premium currency handler; the save key property currently returns null.
/// </summary>
public class PremiumMoneyHandler : CurrencyHandler<PremiumMoneyHandler>
{
	protected override string SaveKey => null;
}
