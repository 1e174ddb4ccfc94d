/*
 * Pointer input snapshot: position, frame delta, direction and magnitude.
 */
using UnityEngine;

public struct NewInputInfo
{
	public Vector2 MousePosition;

	public Vector2 FrameDelta;

	public Vector2 Direction;

	public float Magnitude;
}
