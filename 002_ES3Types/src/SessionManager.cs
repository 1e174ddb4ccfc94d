/*
 * Tracks total play time across sessions using unscaled time. The live value is the total stored
 * in PlayerPrefs plus the time since the last save. Pausing writes that live value back and moves
 * the baseline.
 */
using UnityEngine;

public class SessionManager : SingletonMonoBehaviour<SessionManager>
{
	public float SessionTime
	{
		get
		{
			return Time.unscaledTime;
		}
	}

	public float IngameTimeSeconds
	{
		get
		{
			// For example, a stored total of 100, a last save at 20 and a current time of 50 give
			// 130. A missing key reads as 0.
			return IngameTimeSecondsStorage + SessionTime - _lastWroteTime;
		}
	}

	public float IngameTimeMinutes
	{
		get
		{
			return IngameTimeSeconds / 60f;
		}
	}

	private float IngameTimeSecondsStorage
	{
		get
		{
			return PlayerPrefs.GetFloat("IngameTimeSeconds");
		}
		set
		{
			PlayerPrefs.SetFloat("IngameTimeSeconds", value);
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
			RememberIngameTime();
	}

	private void RememberIngameTime()
	{
		IngameTimeSecondsStorage = IngameTimeSeconds;
		_lastWroteTime = SessionTime;
	}

	private float _lastWroteTime;
}
