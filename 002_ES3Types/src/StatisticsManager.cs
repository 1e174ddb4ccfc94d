using System;
using UnityEngine;

public class StatisticsManager : Singleton<StatisticsManager>
{
	/// <summary>
	/// Raised so UI showing the name can refresh once it changes.
	/// </summary>
	public event Action OnPlayerNameChanged;

	public int CompletedLevelsCount
	{
		get
		{
			int result = PlayerPrefs.GetInt("CompletedLevelsCount");
			return result;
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
			int result = PlayerPrefs.GetInt("CompletedBonusLevelsCount");
			return result;
		}
		set
		{
			PlayerPrefs.SetInt("CompletedBonusLevelsCount", value);
		}
	}

	/// <summary>
	/// Read-only: derived from other saved values, so there is nothing to set directly.
	/// </summary>
	public int FullCompletedLevelsCount
	{
		get
		{
			int result = CompletedLevelsCount + CompletedBonusLevelsCount;
			return result;
		}
	}

	public int StartedLevelsCount
	{
		get
		{
			int result = PlayerPrefs.GetInt("StartedLevelsCount");
			return result;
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
			int result = PlayerPrefs.GetInt("BattlesCount");
			return result;
		}
		set
		{
			PlayerPrefs.SetInt("BattlesCount", value);
		}
	}

	/// <summary>
	/// Location and level index together locate the player, so keep them consistent when updating.
	/// </summary>
	public int CurrentLocationIndex
	{
		get
		{
			int result = PlayerPrefs.GetInt("CurrentLocationIndex");
			return result;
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
			int result = PlayerPrefs.GetInt("CurrentLocationLevelIndex");
			return result;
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
			if (value == PlayerName)
				return;
			PlayerPrefs.SetString("PlayerName", value);
			OnPlayerNameChanged?.Invoke();
		}
	}

	/// <summary>
	/// Player's gore preference, stored with the rest of the progress.
	/// </summary>
	public bool BloodEnabled
	{
		get
		{
			bool result = PlayerPrefs.GetInt("BloodEnabled") == 1;
			return result;
		}
		set
		{
			PlayerPrefs.SetInt("BloodEnabled", value ? 1 : 0);
		}
	}
}
