/*
 * Five text panel kinds: info, action, and three price variants by payment type.
 */
using UnityEngine;

public enum TextPanelTypes {
	Info,
	Action,
	PriceMainCurrency,
	PricePremiumCurrency,
	PriceAds
}
