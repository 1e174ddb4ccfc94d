/*
 * Reads and writes the global fog in RenderSettings through a FogConfiguration value. Apply either
 * copies the target at once or blends to it with DOTween. The blend captures the current fog,
 * switches the on/off flag and mode immediately, then interpolates colour, density and distances
 * as a tween drives progress from 0 to 1.
 */
using DG.Tweening;
using UnityEngine;

public static class RendererUtils
{
	public static FogConfiguration CurrentFogConfiguration
	{
		get
		{
			return new FogConfiguration
			{
				IsFog = RenderSettings.fog,
				Color = RenderSettings.fogColor,
				Mode = RenderSettings.fogMode,
				Density = RenderSettings.fogDensity,
				Start = RenderSettings.fogStartDistance,
				End = RenderSettings.fogEndDistance
			};
		}
	}

	public static void ApplyFog(FogConfiguration fogConfiguration, float time)
	{
		// Captured before any write, so every lerp starts from the fog as it was when the call
		// began.
		FogConfiguration from = CurrentFogConfiguration;
		// The flag and mode have no in-between values, so they change at the start instead of over
		// the tween.
		RenderSettings.fog = fogConfiguration.IsFog;
		RenderSettings.fogMode = fogConfiguration.Mode;
		// Progress lives in the closure that the tween's getter and setter share. At value 0.5,
		// for example, density sits halfway between the old and the new.
		float progress = 0f;
		DOTween.To(() => progress, value =>
		{
			progress = value;
			RenderSettings.fogColor = Color.Lerp(from.Color, fogConfiguration.Color, value);
			RenderSettings.fogDensity = Mathf.Lerp(from.Density, fogConfiguration.Density, value);
			RenderSettings.fogStartDistance = Mathf.Lerp(from.Start, fogConfiguration.Start, value);
			RenderSettings.fogEndDistance = Mathf.Lerp(from.End, fogConfiguration.End, value);
		}, 1f, time);
	}

	public static void ApplyFog(FogConfiguration fogConfiguration)
	{
		RenderSettings.fog = fogConfiguration.IsFog;
		RenderSettings.fogColor = fogConfiguration.Color;
		RenderSettings.fogMode = fogConfiguration.Mode;
		RenderSettings.fogDensity = fogConfiguration.Density;
		RenderSettings.fogStartDistance = fogConfiguration.Start;
		RenderSettings.fogEndDistance = fogConfiguration.End;
	}

	public static void Apply(this FogConfiguration fogConfiguration, float time = -1f)
	{
		// A negative time, including the default -1, applies the fog instantly. A time of zero or
		// more goes through the tween with that duration.
		if (time < 0f)
			ApplyFog(fogConfiguration);
		else
			ApplyFog(fogConfiguration, time);
	}
}
