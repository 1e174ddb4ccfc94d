/*
 * Serializable tween settings: a duration, a value and an animation curve.
 */
using System;
using UnityEngine;

#region Types

[Serializable]
public struct TweenInfo {
	public float Duration;
	public float Value;
	public AnimationCurve Curve;
}

#endregion
