/*
 * Maps one global level index, the completed-levels count from StatisticsManager, onto locations
 * and levels, with all tutorial locations first and regular ones after, in list order. Each lookup
 * walks the tutorial list and then the regular list, summing each location's Levels.Count until
 * the index falls inside one. The current location, level and tutorial flag read the count at call
 * time, so they move as levels are completed; LevelNumber maps the other way, from a location and
 * level to a 1-based number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New locations settings", menuName = "ScriptableObjects/Create locations settings asset", order = 0)]
public class LocationsSettings : ScriptableObject
{
	public List<LocationInfo> _tutorialLocationInfos;

	public List<LocationInfo> _locationInfos;

	/// <summary>
	/// Cached total for LevelsCount, computed on first read; list edits after that are not
	/// reflected.
	/// </summary>
	private int? _levelsCount;

	public LocationInfo CurrentLocation => LocationByIndex(StatisticsManager.Instance.CompletedLevelsCount);

	/// <summary>
	/// Example: tutorial locations with 2 and 3 levels and a regular one with 4 give 9.
	/// </summary>
	public int LevelsCount
	{
		get
		{
			if (!_levelsCount.HasValue)
			{
				int levelsCount = 0;
				foreach (LocationInfo locationInfo in _locationInfos)
				{
					levelsCount += locationInfo.Levels.Count;
				}
				foreach (LocationInfo tutorialLocationInfo in _tutorialLocationInfos)
				{
					levelsCount += tutorialLocationInfo.Levels.Count;
				}
				_levelsCount = levelsCount;
			}
			return _levelsCount.Value;
		}
	}

	/// <summary>
	/// Scans tutorial locations, then regular ones, with one running count over both lists, and
	/// returns the location after the current one.
	/// </summary>
	public LocationInfo NextLocation
	{
		get
		{
			// Example: tutorial sizes 2 and 3, current index 1: the first location is the skipped
			// hit, the second gives levelsAhead 5-3-1=1, so LocationByIndex(2) returns it.
			List<LocationInfo> locationInfos = _tutorialLocationInfos;
			int currentLevelIndex = StatisticsManager.Instance.CompletedLevelsCount;
			int listIndex;
			int levelsSoFar = 0;
			// The first hit, the current location, is skipped; the next hit, in either list, is
			// returned.
			int hitCount = 0;
			for (listIndex = 0; listIndex < 2; listIndex++)
			{
				foreach (LocationInfo locationInfo in locationInfos)
				{
					levelsSoFar += locationInfo.Levels.Count;
					if (currentLevelIndex < levelsSoFar)
					{
						if (hitCount > 0)
						{
							// levelsAhead is how far this location's first level lies past the current one.
							int levelsAhead = levelsSoFar - locationInfo.Levels.Count - currentLevelIndex;
							return LocationByIndex(currentLevelIndex + ((0 < levelsAhead) ? levelsAhead : 0));
						}
						hitCount++;
					}
				}
				locationInfos = _locationInfos;
			}
			// Reached when the current location is the last one, or the index lies past all
			// levels.
			throw new Exception("We have not enough locations");
		}
	}

	public LevelInfo CurrentLevelInfo => LevelByIndex(StatisticsManager.Instance.CompletedLevelsCount);

	public bool IsTutorialSequence => IsTutorialIndex(StatisticsManager.Instance.CompletedLevelsCount);

	/// <summary>
	/// Null when index is at or past the total level count; a negative index returns the first
	/// location that has levels.
	/// </summary>
	private LocationInfo LocationByIndex(int index)
	{
		int levelsSoFar = 0;
		foreach (LocationInfo tutorialLocationInfo in _tutorialLocationInfos)
		{
			levelsSoFar += tutorialLocationInfo.Levels.Count;
			if (index < levelsSoFar)
			{
				return tutorialLocationInfo;
			}
		}
		foreach (LocationInfo locationInfo in _locationInfos)
		{
			levelsSoFar += locationInfo.Levels.Count;
			if (index < levelsSoFar)
			{
				return locationInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Tutorial locations are searched first and the first name match wins; when nothing matches,
	/// both the result and location are null.
	/// </summary>
	public LevelInfo LevelInfoByName(string levelName, out LocationInfo location)
	{
		foreach (LocationInfo tutorialLocationInfo in _tutorialLocationInfos)
		{
			foreach (LevelInfo levelInfo in tutorialLocationInfo.Levels)
			{
				if (levelInfo.Name == levelName)
				{
					location = tutorialLocationInfo;
					return levelInfo;
				}
			}
		}
		foreach (LocationInfo locationInfo in _locationInfos)
		{
			foreach (LevelInfo levelInfo in locationInfo.Levels)
			{
				if (levelInfo.Name == levelName)
				{
					location = locationInfo;
					return levelInfo;
				}
			}
		}
		location = null;
		return null;
	}

	/// <summary>
	/// Returns the level's 1-based position across all locations, or -1 when not found; a null
	/// location matches the level in any location. With tutorial locations totalling 5 levels,
	/// regular index 2 gives 8.
	/// </summary>
	public int LevelNumber(LocationInfo location, LevelInfo level)
	{
		bool isFounded = false;
		int levelIndex = LevelIndexInLocation(_tutorialLocationInfos, location, level, out isFounded);
		if (isFounded)
		{
			return levelIndex + 1;
		}
		levelIndex = LevelIndexInLocation(_locationInfos, location, level, out isFounded);
		if (isFounded)
		{
			// Regular levels come after all tutorial levels.
			return levelIndex + _tutorialLocationInfos.Sum((LocationInfo x) => x.Levels.Count) + 1;
		}
		return -1;
	}

	/// <summary>
	/// Index of level counted over all levels of earlier locations in infos; only the given
	/// location is searched, or every one when location is null, and the first hit wins.
	/// </summary>
	private int LevelIndexInLocation(List<LocationInfo> infos, LocationInfo location, LevelInfo level, out bool isFounded)
	{
		int levelsBefore = 0;
		foreach (LocationInfo info in infos)
		{
			if (info == location)
			{
				int levelIndex = info.Levels.IndexOf(level);
				if (levelIndex >= 0)
				{
					isFounded = true;
					return levelsBefore + levelIndex;
				}
			}
			else if (location == null)
			{
				int levelIndex = info.Levels.IndexOf(level);
				if (levelIndex >= 0)
				{
					isFounded = true;
					return levelsBefore + levelIndex;
				}
			}
			levelsBefore += info.Levels.Count;
		}
		isFounded = false;
		return -1;
	}

	/// <summary>
	/// Example: tutorial sizes 2 and 3, index 3 gives level 1 (3-2) of the second tutorial
	/// location; null when negative or past the end.
	/// </summary>
	private LevelInfo LevelByIndex(int index)
	{
		if (index < 0)
		{
			return null;
		}
		int levelsBefore = 0;
		foreach (LocationInfo tutorialLocationInfo in _tutorialLocationInfos)
		{
			if (index < levelsBefore + tutorialLocationInfo.Levels.Count)
			{
				return tutorialLocationInfo.Levels[index - levelsBefore];
			}
			levelsBefore += tutorialLocationInfo.Levels.Count;
		}
		foreach (LocationInfo locationInfo in _locationInfos)
		{
			if (index < levelsBefore + locationInfo.Levels.Count)
			{
				return locationInfo.Levels[index - levelsBefore];
			}
			levelsBefore += locationInfo.Levels.Count;
		}
		return null;
	}

	/// <summary>
	/// True only when index falls within the tutorial levels, which come before any regular
	/// location.
	/// </summary>
	private bool IsTutorialIndex(int index)
	{
		int levelsSoFar = 0;
		foreach (LocationInfo tutorialLocationInfo in _tutorialLocationInfos)
		{
			levelsSoFar += tutorialLocationInfo.Levels.Count;
			if (index < levelsSoFar)
			{
				return true;
			}
		}
		return false;
	}
}
