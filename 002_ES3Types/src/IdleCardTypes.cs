/*
 * Data for idle upgrade cards: the modifier and price of one level, string keys for card kinds,
 * card lock and ad states, and per-card display sprites and header text.
 */
using System;
using UnityEngine;

[Serializable]
public class IdleLevelInfo
{
	public float modificator;

	public int price;
}
/// <summary>
/// Card kinds are string constants, not an enum, so they can be stored and compared as plain text.
/// </summary>
public class IdleTypes
{
	public const string IdleMoneys = "Moneys";

	public const string Force = "Force";

	public const string Speed = "Speed";

	public const string Stealth = "Stealth";
}
public enum IdleCardStates
{
	Unlocked,
	Locked,
	LockedMax,
	ADS
}
public struct IdleCardStaticData
{
	public string type;

	public Sprite background;

	public Sprite disabledBackground;

	public Sprite icon;

	public Sprite disabledIcon;

	public string headerText;
}
