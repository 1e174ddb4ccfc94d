/*
 * Serializable settings: a search count, the time between switches and a time increase step.
 */
using System;
using UnityEngine;

[Serializable]
public struct SearchRandomButtonInfo {
	public int SearchesCount;
	public float TimeBetweenSwitch;
	public float IncreaseTimeDelta;
}
