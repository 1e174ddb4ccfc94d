/*
 * String constants that name four reward kinds: main currency, skin, key and chest.
 */
using UnityEngine;

public class RewardTypes {
	public const string CurrencyMain = "Main";
	public const string Skin = "Skin";
	public const string Key = "Key";
	public const string Chest = "Chest";
}
