/*
 * Combinable axis and direction flags, each one a distinct power of two.
 */
using UnityEngine;

[System.Flags]
public enum VectorAxis {
	/// <summary>
	/// All is ~0 with every bit set, so it also contains Right, Forward and both negative
	/// directions.
	/// </summary>
	X = 1, Y = 2, Z = 4, All = ~0,
	Right = 8, Forward = 16, NegativeRight = 32, NegativeForward = 64
}
