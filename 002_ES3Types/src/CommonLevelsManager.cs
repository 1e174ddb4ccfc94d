using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Singleton that builds the active level from a location's settings, starts it and reports start
/// and finish analytics events.
/// </summary>
public class CommonLevelsManager : SingletonMonoBehaviour<CommonLevelsManager>
{
	public CommonLevel CurrentLevel
	{
		get
		{
			return this._currentLevel;
		}
	}

	public CommonLocationsSettings CurrentLocationsSettings
	{
		get
		{
			return this._currentLocationsSettings;
		}
	}

	public CurrentLevelAnalyticsInfo CurrentLevelAnalytics
	{
		get
		{
			return this._currentLevelAnalytics;
		}
	}

	private CommonLevelInfo CurrentLevelInfo { get; set; }

	private CommonLocationInfo CurrentLocationInfo { get; set; }

	/// <summary>
	/// A null location falls back to the first configured location; a null levelInfo falls back to
	/// that location's current level from player storage.
	/// </summary>
	public virtual void CreateLevel(CommonLevelInfo levelInfo, CommonLocationInfo location)
	{
		ObjectUiIndicator.Instance.Indicator.ClearTarget();
		if (location != null)
		{
			this.CurrentLocationInfo = location;
		}
		else
		{
			this.CurrentLocationInfo = this.CurrentLocationsSettings.LocationByIndex(0);
		}
		if (levelInfo == null)
		{
			levelInfo = this.CurrentLocationInfo.CurrentLevel;
		}
		this.CurrentLevelInfo = levelInfo;
		CommonLevel commonLevel = (CommonLevel)MonoBehaviour.Instantiate(this.CurrentLevelInfo.LevelPrefab.gameObject).GetComponent(typeof(CommonLevel));
		this._currentLevel = commonLevel;
		commonLevel.BackgroundColor.backgroundColor = this.CurrentLocationInfo.EnvironmentColor;
		// The previous skybox material is destroyed before the new one is assigned, so the
		// outgoing material must not be shared by another location.
		UnityEngine.Object.DestroyImmediate(RenderSettings.skybox);
		RenderSettings.skybox = this.CurrentLocationInfo.SkyboxMaterial;
		// Light probe tetrahedralization is rebuilt after the new level is instantiated, because
		// its probes change the probe set.
		LightProbes.TetrahedralizeAsync();
		// A listener is added to each new level, so finish reports come only from levels built
		// here.
		commonLevel.OnFinished.AddListener(new UnityAction<CommonLevelFinishInfo>(this.CurrentLevelOnOnLevelFinished));
	}

	public void CreateLevel()
	{
		this.CreateLevel(null, null);
		this.StartLevel();
	}

	public virtual void StartLevel()
	{
		// The level state is applied immediately, while the started event fires 0.15 seconds later
		// through the tween timer.
		CommonLevelState commonLevelState = new CommonLevelState(1, 3, 0, 0UL, this.CurrentLocationInfo.LocationName, this.CurrentLevel.name, this.CurrentLocationInfo);
		CommonLevelState commonLevelState2 = commonLevelState;
		DGTweenUtility.WaitTimer(0.15f).OnComplete(delegate
		{
			Events.OnCommonLevelStarted((int)this.CurrentLevel.ExperienceLevel, this.CurrentLevel.StartTimerToStart);
		});
		this.CurrentLevel.StateController.TrySetState(commonLevelState2);
	}

	protected virtual void CurrentLevelOnOnLevelFinished(CommonLevelFinishInfo info)
	{
		this.InvokeFinishEvent(info.IsWin);
	}

	protected virtual void EditStartEventData(Dictionary<string, object> data)
	{
	}

	protected virtual void EditFinishEventData(Dictionary<string, object> data)
	{
	}

	private void InvokeFinishEvent(bool isWin)
	{
		Events.OnCommonLevelCompleted((int)this.CurrentLevel.ExperienceLevel, this.CurrentLevel.Score, this.CurrentLevel.LifetimeAfterStart, isWin, this.CurrentLevel.StartTimerToStart);
	}

	[SerializeField]
	private CommonLocationsSettings _currentLocationsSettings;

	[SerializeField]
	private bool _useAnotherCounterForBonusLevel;

	private CommonLevel _currentLevel;

	private CurrentLevelAnalyticsInfo _currentLevelAnalytics;
}
