/*
 * A serializable slice configuration with one flag, and an abstract MonoBehaviour slice that
 * subclasses set up from a typed configuration and a wheel index.
 */
using System;
using UnityEngine;
namespace MonetizationFramework.WheelOfFortune
{
	[Serializable]
	public class BaseWheelSliceConfiguration
	{
		public bool exceptionalReward;
	}
	public abstract class BaseWheelSlice<T> : MonoBehaviour
	{
		public abstract void Initialize(T config, int wheelIndex);
	}
}
