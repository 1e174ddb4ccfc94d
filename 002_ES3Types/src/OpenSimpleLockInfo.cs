/*
 * Serializable lock settings: opening angle, angle range, opening time and an open flag.
 */
using System;

[Serializable]
public struct OpenSimpleLockInfo
{
	public float OpeningAngle;

	public float RangeAngle;

	public float OpenTime;

	public bool IsOpen;
}
