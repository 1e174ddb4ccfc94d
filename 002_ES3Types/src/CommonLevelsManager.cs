/*
 * Runs one level at a time as a singleton. CreateLevel resolves the location and level,
 * instantiates the level prefab and applies the location's camera background, skybox and light
 * probes. It then hooks the finish event and initializes the level, after which StartLevel starts
 * it and sends a delayed start event. The finish handler records the attempt, sends a finish event
 * and, on a win, moves the saved level and location indices in StatisticsManager. The record in
 * _currentLevelAnalytics is shared by these steps and read by the progress UI through
 * CurrentLevelAnalytics.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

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

	public CommonLevelInfo CurrentLevelInfo { get; private set; }

	public CommonLocationInfo CurrentLocationInfo { get; private set; }

	/// <summary>
	/// A null location falls back to the current location of the saved progress; a null levelInfo
	/// falls back to that location's current level from player storage.
	/// </summary>
	public virtual void CreateLevel(CommonLevelInfo levelInfo, CommonLocationInfo location)
	{
		if (location != null)
		{
			this.CurrentLocationInfo = location;
		}
		else
		{
			this.CurrentLocationInfo = this.CurrentLocationsSettings.CurrentLocation;
		}
		if (levelInfo == null)
		{
			levelInfo = this.CurrentLocationInfo.CurrentLevel;
		}
		// Attempts are counted per level: a replay keeps the record, another level starts anew.
		bool isReplay = this.CurrentLevelInfo == levelInfo;
		this.CurrentLevelInfo = levelInfo;
		// Instantiates a copy of the cached prefab's object, so the prefab held by CommonLevelInfo
		// is left as loaded.
		CommonLevel commonLevel = (CommonLevel)MonoBehaviour.Instantiate(this.CurrentLevelInfo.LevelPrefab.gameObject).GetComponent(typeof(CommonLevel));
		this._currentLevel = commonLevel;
		commonLevel.CameraController.CurrentCamera.backgroundColor = this.CurrentLocationInfo.EnvironmentColor;
		RenderSettings.skybox = this.CurrentLocationInfo.SkyboxMaterial;
		// Probes of the newly instantiated level are only used for lighting once the
		// tetrahedralization is rebuilt.
		LightProbes.TetrahedralizeAsync();
		commonLevel.OnLevelFinished += this.CurrentLevelOnOnLevelFinished;
		if (!isReplay)
		{
			// LevelCount is the completed counter plus one; for example, 4 completed levels give
			// 5. On a replay every field, AttemptsCount included, keeps its earlier value.
			this._currentLevelAnalytics = new CurrentLevelAnalyticsInfo
			{
				LevelNumber = this.CurrentLocationsSettings.LevelNumber(this.CurrentLocationInfo, levelInfo),
				LevelName = commonLevel.name,
				LevelCount = StatisticsManager.Instance.CompletedLevelsCount + 1,
				LevelType = levelInfo.Type
			};
		}
		commonLevel.Initialize();
	}

	/// <summary>
	/// Builds the level at the saved progress position and starts it at once.
	/// </summary>
	public void CreateLevel()
	{
		this.CreateLevel(null, null);
		this.StartLevel();
	}

	public virtual void StartLevel()
	{
		// The level state is applied immediately, while the started event fires 0.15 seconds later
		// through the delay timer.
		Dictionary<string, object> data = this.LevelEventData();
		// Subclass edits land in the same dictionary that the delayed send captures.
		this.EditStartEventData(data);
		DelayManager.Instance.ExecuteInTime(0.15f, delegate
		{
			AnalyticsManager.Instance.SendEvent(AnalyticsKeys.Levels.LevelStart, data);
		});
		this.CurrentLevel.StartLevel();
	}

	/// <summary>
	/// A loss comes without finish info. A win counts the level and moves the saved progress to the
	/// next level, and to the next location after the last one.
	/// </summary>
	protected virtual void CurrentLevelOnOnLevelFinished(CommonLevelFinishInfo info)
	{
		bool isWin = info != null && info.IsWin;
		// Counts wins and losses alike; with the record kept across replays, two losses then a win
		// leave AttemptsCount at 3 and IsWon true.
		this._currentLevelAnalytics.AttemptsCount++;
		this._currentLevelAnalytics.IsWon = isWin;
		this.InvokeFinishEvent(isWin);
		if (!isWin)
		{
			return;
		}
		StatisticsManager statistics = StatisticsManager.Instance;
		// With the option off, bonus wins also raise CompletedLevelsCount, which feeds LevelCount
		// of later levels.
		if (this._useAnotherCounterForBonusLevel && this.CurrentLevelInfo.Type == LevelTypes.Bonus)
		{
			statistics.CompletedBonusLevelsCount++;
		}
		else
		{
			statistics.CompletedLevelsCount++;
		}
		// Example with 5 levels in the location: index 3 moves to 4, while index 4 wraps to 0 and
		// the location index goes up by one.
		if (statistics.CurrentLocationLevelIndex + 1 < this.CurrentLocationInfo.LevelInfos.Count)
		{
			statistics.CurrentLocationLevelIndex++;
		}
		else
		{
			statistics.CurrentLocationLevelIndex = 0;
			statistics.CurrentLocationIndex++;
		}
	}

	/// <summary>
	/// A new dictionary per call, so the start and finish events never share an instance.
	/// </summary>
	private Dictionary<string, object> LevelEventData()
	{
		CurrentLevelAnalyticsInfo info = this._currentLevelAnalytics;
		return new Dictionary<string, object>
		{
			{ AnalyticsKeys.Levels.Parameters.Level, info.LevelName },
			{ AnalyticsKeys.Levels.Parameters.Number, info.LevelNumber },
			{ AnalyticsKeys.Levels.Parameters.Count, info.LevelCount },
			{ AnalyticsKeys.Levels.Parameters.Type, info.LevelType }
		};
	}

	/// <summary>
	/// Empty hook for subclasses to add or change start event entries.
	/// </summary>
	protected virtual void EditStartEventData(Dictionary<string, object> data)
	{
	}

	/// <summary>
	/// Empty hook for subclasses, called after the result, time and progress entries are set.
	/// </summary>
	protected virtual void EditFinishEventData(Dictionary<string, object> data)
	{
	}

	private void InvokeFinishEvent(bool isWin)
	{
		Dictionary<string, object> data = this.LevelEventData();
		data[AnalyticsKeys.Levels.Parameters.Result] = isWin ? AnalyticsKeys.Levels.Values.Win : AnalyticsKeys.Levels.Values.Lose;
		// Play time is rounded to a whole number; for example, 12.6 becomes 13.
		data[AnalyticsKeys.Levels.Parameters.Time] = Mathf.RoundToInt(this.CurrentLevel.PlayTime);
		data[AnalyticsKeys.Levels.Parameters.Progress] = this.CurrentLevel.Progress;
		this.EditFinishEventData(data);
		AnalyticsManager.Instance.SendEvent(AnalyticsKeys.Levels.LevelFinish, data);
	}

	[SerializeField]
	private CommonLocationsSettings _currentLocationsSettings;

	[SerializeField]
	private bool _useAnotherCounterForBonusLevel;

	private CommonLevel _currentLevel;

	private CurrentLevelAnalyticsInfo _currentLevelAnalytics;
}
