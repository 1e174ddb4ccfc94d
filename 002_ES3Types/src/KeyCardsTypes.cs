/*
 * Pairs a colored key card type with its sprite; None is the default value.
 */
using System;
using UnityEngine;

[Serializable]
public struct KeyCardInfo
{
	public KeyCardType CardType;

	public Sprite CardSprite;
}
public enum KeyCardType
{
	None,
	Red,
	Green,
	Blue
}
