/*
 * Holds one skin type string constant, Default, whose value matches its name.
 */
using UnityEngine;

public class SkinTypes {
	public const string Default = "Default";
}
