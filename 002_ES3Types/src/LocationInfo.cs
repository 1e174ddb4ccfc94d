/*
 * Serializable settings for one location: name, sprite, environment and camera colors, skybox, fog
 * and its list of levels.
 */
using System;
using UnityEngine;

[Serializable]
public class LocationInfo
{
	public string LocationName;

	public Sprite LocationSprite;

	/// <summary>
	/// ColorUsage(true, true) shows alpha and lets the picker accept HDR values above 1.
	/// </summary>
	[ColorUsage(true, true)]
	public Color EnvironmentColor;

	public Material SkyboxMaterial;

	public FogConfiguration FogConfiguration;

	public LevelInfo[] LocationLevels;

	/// <summary>
	/// Read-only view over the same array, not a copy, and null when LocationLevels is null.
	/// </summary>
	public System.Collections.Generic.IList<LevelInfo> Levels => LocationLevels;

	public Color CameraColor;
}
