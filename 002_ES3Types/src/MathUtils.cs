using UnityEngine;

public static class MathUtils
{
	/// <summary>
	/// Extension on float; the rounding mode defaults to ValueRoundType.Round when the caller omits
	/// it.
	/// </summary>
	public static int RoundToInt(this float value, ValueRoundType roundType = ValueRoundType.Round)
	{
		int result = 0;
		return result;
	}
}
