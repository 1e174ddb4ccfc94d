/*
 * Strips a file extension: "Items/Sword.prefab" becomes "Items/Sword", while "a.b/c" stays
 * unchanged.
 */
using UnityEngine;

public static class PathUtils
{
	public const char CHAR_DOT = '.';

	public static string RemovePathExtension(this string str)
	{
		int dot = str.LastIndexOf(CHAR_DOT);
		return dot < 0 || dot < str.LastIndexOf('/') ? str : str.Substring(0, dot);
	}
}
