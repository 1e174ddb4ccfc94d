/*
 * Rounds a float to an int: ceiling for RoundUp, floor for RoundDown, Mathf.RoundToInt for
 * anything else.
 */
using UnityEngine;

public static class MathUtils
{
	public static int RoundToInt(this float value, ValueRoundType roundType = ValueRoundType.Round)
	{
		return roundType == ValueRoundType.RoundUp ? Mathf.CeilToInt(value) : roundType == ValueRoundType.RoundDown ? Mathf.FloorToInt(value) : Mathf.RoundToInt(value);
	}
}
