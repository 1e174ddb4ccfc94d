/*
 * Holds two compile-time string keys, Show and Hide, shared as fixed values.
 */
using UnityEngine;
using AnimatorUtills;

namespace AnimatorUtills
{
	public static class AnimatorConstants
	{
		public const string SHOW_KEY = "Show";
		public const string HIDE_KEY = "Hide";
	}
}
