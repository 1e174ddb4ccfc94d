/*
 * Shows the location's current level as a one-based number; for example, list position 2 shows 3.
 */
using System;
using UnityEngine;

public class CommonLocationUiSideLevelNumber : CommonLocationUiSideElement
{
	public override void Initialize(CommonLocationInfo info)
	{
		this._uiLevelNumber.SetNumber(info.LevelInfos.IndexOf(info.CurrentLevel) + 1);
	}

	[SerializeField]
	private UiLevelNumber _uiLevelNumber;
}
