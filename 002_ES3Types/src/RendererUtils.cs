using DG.Tweening;
using UnityEngine;

public static class RendererUtils
{
	/// <summary>
	/// Struct return, so editing the result does not change the active fog.
	/// </summary>
	public static FogConfiguration CurrentFogConfiguration
	{
		get
		{
			return default(FogConfiguration);
		}
	}

	public static void ApplyFog(FogConfiguration fogConfiguration, float time)
	{
	}

	public static void ApplyFog(FogConfiguration fogConfiguration)
	{
	}

	/// <summary>
	/// A time of -1 is the default and marks the case where no duration was given.
	/// </summary>
	public static void Apply(this FogConfiguration fogConfiguration, float time = -1f)
	{
	}
}
