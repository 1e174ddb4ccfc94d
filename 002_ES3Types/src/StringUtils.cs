/*
 * Converts a name to lower snake case, adding an underscore only where an uppercase letter follows
 * a non-uppercase one.
 */
using UnityEngine;

public static class StringUtils
{
	public static string ToSnakeCase(this string str)
	{
		var builder = new System.Text.StringBuilder();
		for (int i = 0; i < str.Length; i++)
		{
			// Runs of capitals stay joined: "PlayerName" gives "player_name", "myURL" gives
			// "my_url" and "HTTPServer" gives "httpserver".
			if (i > 0 && char.IsUpper(str[i]) && !char.IsUpper(str[i - 1]))
				builder.Append(SnakeCaseSeparator);
			builder.Append(char.ToLowerInvariant(str[i]));
		}
		return builder.ToString();
	}

	public const string SnakeCaseSeparator = "_";
}
