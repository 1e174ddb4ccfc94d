/*
 * Flips a fair coin, because integer Random.Range excludes its upper bound and so yields only 0 or
 * 1.
 */
using UnityEngine;

public static class RandomUtils
{
	public static bool RandomBool()
	{
		return Random.Range(0, 2) == 1;
	}
}
