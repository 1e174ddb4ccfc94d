using UnityEngine;

public static class StringUtils
{
	/// <summary>
	/// Extension on string; words are joined with SnakeCaseSeparator.
	/// </summary>
	public static string ToSnakeCase(this string str)
	{
		return null;
	}

	public const string SnakeCaseSeparator = "_";
}
