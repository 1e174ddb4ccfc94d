/*
 * A serializable record that pairs an action rating with a maximum ratio and a result value.
 */
using UnityEngine;
using System;

[Serializable]
public class SuccessfulActionInfo {
	public SuccessfulActionType ActionType;
	public float MaxRatio;
	public float ResultValue;
}
