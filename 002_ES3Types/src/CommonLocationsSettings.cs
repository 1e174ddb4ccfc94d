/*
 * Orders the game's locations as one sequence with tutorial locations first. Tutorial locations
 * are served while the saved launch count is below their number. After that, the regular list is
 * cycled by the statistics location index. LevelNumber numbers levels over that same flattened
 * order, and LevelInfoByName searches tutorials before regular locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class CommonLocationsSettings : ScriptableObject, IRefreshable
{
    public List<CommonLocationInfo> _tutorialLocationInfos;

    public List<CommonLocationInfo> _locationInfos;

    private int? _levelsCount;

    /// <summary>
    /// Wraps the statistics index over the regular list alone, with no tutorial offset: with 3
    /// regular locations, index 7 gives entry 1.
    /// </summary>
    public CommonLocationInfo NextLocation => _locationInfos[StatisticsManager.Instance.CurrentLocationIndex % _locationInfos.Count];

    /// <summary>
    /// An empty tutorial list means never in tutorial; with 2 tutorial locations, launch counts 0
    /// and 1 are tutorial.
    /// </summary>
    public bool IsTutorialSequence => _tutorialLocationInfos.Count > 0 && PlayerPrefs.GetInt("totalGamesLaunched", 0) < _tutorialLocationInfos.Count;

    public CommonLocationInfo CurrentLocation
    {
        get
        {
            int locationIndex;
            // In the tutorial branch the launch count is below the tutorial count, so
            // LocationByIndex returns a tutorial entry.
            if(IsTutorialSequence)
                locationIndex = PlayerPrefs.GetInt("totalGamesLaunched", 0);
            else
                locationIndex = StatisticsManager.Instance.CurrentLocationIndex;

            return LocationByIndex(locationIndex);
        }
    }

    public int LevelsCount
    {
        get
        {
            // Counts regular levels only, on first read; later edits to the lists do not change
            // the cached sum.
            if (this._levelsCount == null)
            {
                int sum = 0;
                this._locationInfos.ForEach(info => sum += info.LevelInfos.Count);
                this._levelsCount = sum;
            }
            return this._levelsCount.Value;
        }
    }

    /// <summary>
    /// Returns a 1-based number over tutorial levels, then regular levels. Example: tutorial
    /// locations with 2 and 1 levels, regular ones with 4 and 5. The second level of the second
    /// regular location has index 5 there, plus 3 tutorial levels plus 1, giving 9.
    /// </summary>
    public int LevelNumber(CommonLocationInfo location, CommonLevelInfo level)
    {
        bool isFounded;
        int result = this.LevelIndexInLocation(this._tutorialLocationInfos, location, level, out isFounded);
        if (isFounded)
            return result + 1;
        result = this.LevelIndexInLocation(this._locationInfos, location, level, out isFounded);
        return result + (isFounded ? this._tutorialLocationInfos.Sum(info => info.LevelInfos.Count) + 1 : this.LevelsCount);
    }

    public CommonLevelInfo LevelInfoByName(string levelName, out CommonLocationInfo location)
    {
        CommonLevelInfo info;

        // A name present in both lists resolves to the tutorial level; location is null when no
        // name matches.
        foreach (CommonLocationInfo tutorialLocation in this._tutorialLocationInfos)
        {
            info = tutorialLocation.LevelInfos.Find(delegate(CommonLevelInfo level)
            {
                return level.LevelPrefabAsset.Name == levelName;
            });

            if (info != null)
            {
                location = tutorialLocation;
                return info;
            }
        }
        foreach (CommonLocationInfo regularLocation in this._locationInfos)
        {
            info = regularLocation.LevelInfos.Find(delegate(CommonLevelInfo level)
            {
                return level.LevelPrefabAsset.Name == levelName;
            });

            if (info != null)
            {
                location = regularLocation;
                return info;
            }
        }
        location = null;
        return null;
    }

    /// <summary>
    /// Counts levels in list order until both location and level match by ==. When nothing matches,
    /// isFounded stays false and the total level count is returned.
    /// </summary>
    private int LevelIndexInLocation(List<CommonLocationInfo> infos, CommonLocationInfo location, CommonLevelInfo level, out bool isFounded)
    {
        int result = 0;
        isFounded = false;
        foreach (CommonLocationInfo locationInfo in infos)
        {
            foreach (CommonLevelInfo levelInfo in locationInfo.LevelInfos)
            {
                if (locationInfo == location && levelInfo == level)
                {
                    isFounded = true;
                    return result;
                }
                result++;
            }
        }
        return result;
    }

    private CommonLocationInfo LocationByIndex(int index)
    {
        CommonLocationInfo result;
        // Indexes past the tutorials are shifted and wrapped: with 2 tutorials and 3 regular
        // locations, index 6 gives regular entry (6-2)%3 = 1.
        if(index < this._tutorialLocationInfos.Count)
            result = this._tutorialLocationInfos[index];
        else
            result = this._locationInfos[(index - this._tutorialLocationInfos.Count) % this._locationInfos.Count];

        return result;
    }

    private bool IsTutorialIndex(int index)
    {
        return index < this._tutorialLocationInfos.Count;
    }

    private void RefreshLocations(bool isForce)
    {
        this._tutorialLocationInfos.ForEach(info => info.Refresh(isForce));
        this._locationInfos.ForEach(info => info.Refresh(isForce));
    }

    public void Refresh()
    {
        this.RefreshLocations(false);
    }

    [ContextMenu("Force Refresh")]
    public void ForceRefresh()
    {
        this.RefreshLocations(true);
    }

    private void OnValidate()
    {
    }
}
