/*
 * Serialized data for one location: visuals and an ordered level list. The current level is picked
 * by the saved level index in StatisticsManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CommonLocationInfo
{
	public CommonLevelInfo CurrentLevel
	{
		get
		{
			return this.LevelByIndex(StatisticsManager.Instance.CurrentLocationLevelIndex);
		}
	}

	public CommonLevel CurrentLevelPrefab
	{
		get
		{
			return this.CurrentLevel.LevelPrefab;
		}
	}

	private CommonLevelInfo LevelByIndex(int index)
	{
		// An index outside the list, such as 5 in a 5-level list, throws.
		return this.LevelInfos[index];
	}

	public void Refresh(bool isForce = false)
	{
		foreach (CommonLevelInfo info in this.LevelInfos)
		{
			info.Refresh(isForce);
		}
	}

	public string LocationName;

	public Sprite LocationSprite;

	[ColorUsage(true)]
	public Color EnvironmentColor;

	public Material SkyboxMaterial;

	public FogConfiguration FogConfiguration;

	public List<CommonLevelInfo> LevelInfos;

	public Color CameraColor;
}
