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
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	public int CompletedBonusLevelsCount
	{
		get
		{
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	/// <summary>
	/// Read-only: derived from other saved values, so there is nothing to set directly.
	/// </summary>
	public int FullCompletedLevelsCount
	{
		get
		{
			int result = 0;
			return result;
		}
	}

	public int StartedLevelsCount
	{
		get
		{
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	public int BattlesCount
	{
		get
		{
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	/// <summary>
	/// Location and level index together locate the player, so keep them consistent when updating.
	/// </summary>
	public int CurrentLocationIndex
	{
		get
		{
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	public int CurrentLocationLevelIndex
	{
		get
		{
			int result = 0;
			return result;
		}
		set
		{
		}
	}

	public string PlayerName
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	/// <summary>
	/// Player's gore preference, stored with the rest of the progress.
	/// </summary>
	public bool BloodEnabled
	{
		get
		{
			bool result = false;
			return result;
		}
		set
		{
		}
	}
}
