/*
 * Holds player progress counters and settings, with every access reading or writing PlayerPrefs
 * directly, so nothing is cached. An integer key that was never set reads 0. PlayerName is null
 * until it is first set, and it raises OnPlayerNameChanged only after a real change has been
 * written.
 */
using System;
using UnityEngine;

public class StatisticsManager : Singleton<StatisticsManager>
{
	public event Action OnPlayerNameChanged;

	public int CompletedLevelsCount
	{
		get
		{
			return PlayerPrefs.GetInt("CompletedLevelsCount");
		}
		set
		{
			PlayerPrefs.SetInt("CompletedLevelsCount", value);
		}
	}

	public int CompletedBonusLevelsCount
	{
		get
		{
			return PlayerPrefs.GetInt("CompletedBonusLevelsCount");
		}
		set
		{
			PlayerPrefs.SetInt("CompletedBonusLevelsCount", value);
		}
	}

	public int FullCompletedLevelsCount
	{
		get
		{
			// This value is derived rather than stored, so 12 normal and 3 bonus levels give 15.
			return CompletedLevelsCount + CompletedBonusLevelsCount;
		}
	}

	public int StartedLevelsCount
	{
		get
		{
			return PlayerPrefs.GetInt("StartedLevelsCount");
		}
		set
		{
			PlayerPrefs.SetInt("StartedLevelsCount", value);
		}
	}

	public int BattlesCount
	{
		get
		{
			return PlayerPrefs.GetInt("BattlesCount");
		}
		set
		{
			PlayerPrefs.SetInt("BattlesCount", value);
		}
	}

	public int CurrentLocationIndex
	{
		get
		{
			return PlayerPrefs.GetInt("CurrentLocationIndex");
		}
		set
		{
			PlayerPrefs.SetInt("CurrentLocationIndex", value);
		}
	}

	public int CurrentLocationLevelIndex
	{
		get
		{
			return PlayerPrefs.GetInt("CurrentLocationLevelIndex");
		}
		set
		{
			PlayerPrefs.SetInt("CurrentLocationLevelIndex", value);
		}
	}

	public string PlayerName
	{
		get
		{
			return PlayerPrefs.HasKey("PlayerName") ? PlayerPrefs.GetString("PlayerName") : null;
		}
		set
		{
			// Setting the name that is already stored returns early, with no write and no event.
			if (value == PlayerName)
				return;
			PlayerPrefs.SetString("PlayerName", value);
			OnPlayerNameChanged?.Invoke();
		}
	}

	public bool BloodEnabled
	{
		get
		{
			// Stored as 1 or 0, and an absent key reads 0, so blood starts disabled.
			return PlayerPrefs.GetInt("BloodEnabled") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("BloodEnabled", value ? 1 : 0);
		}
	}
}
