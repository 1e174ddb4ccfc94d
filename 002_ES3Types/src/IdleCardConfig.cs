/*
 * Holds one idle card's sprites and numbers. Price and modificator each grow by a fixed step per
 * level, and a card counts as maxed once its level reaches maxLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class IdleCardConfig
{
	[EnumAttribute(typeof(IdleTypes))]
	public string idleType;

	public Sprite cardBackground;

	public Sprite disabledCardBackground;

	public Sprite cardIcon;

	public Sprite disabledCardIcon;

	public string name;

	public int positionIndex;

	public int startPrice;

	public int priceChangeValue;

	public float startModificator;

	public float modificatorChangeValue;

	public int maxLevel;

	/// <summary>
	/// Example: startPrice 100, priceChangeValue 50 and level 2 give 100 + 50 * 2 = 200.
	/// </summary>
	public int Price(int level)
	{
		return startPrice + priceChangeValue * level;
	}

	public float Modificator(int level)
	{
		return startModificator + modificatorChangeValue * level;
	}

	public bool IsMaxLevel(int level)
	{
		return level >= maxLevel;
	}
}
