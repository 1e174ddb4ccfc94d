/*
 * Abstract base declaring an IsSupported flag and an Impact call taking an ImpactFeedback.
 */
using UnityEngine;
namespace TapticPlugin
{
	public abstract class TapticInvokerBase
	{
		public abstract bool IsSupported { get; }
		public abstract void Impact(ImpactFeedback feedback);
	}
}
