using UnityEngine;

public class SessionManager : SingletonMonoBehaviour<SessionManager>
{
	/// <summary>
	/// Time of the current run, kept apart from the saved in-game total.
	/// </summary>
	public float SessionTime
	{
		get
		{
			float result = 0f;
			return result;
		}
	}

	public float IngameTimeSeconds
	{
		get
		{
			float result = 0f;
			return result;
		}
	}

	public float IngameTimeMinutes
	{
		get
		{
			float result = 0f;
			return result;
		}
	}

	/// <summary>
	/// Backing value that persists the in-game total between sessions.
	/// </summary>
	private float IngameTimeSecondsStorage
	{
		get
		{
			float result = 0f;
			return result;
		}
		set
		{
		}
	}

	/// <summary>
	/// Pausing on mobile is the last reliable point to store time before the app may be killed.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
	}

	private void RememberIngameTime()
	{
	}

	/// <summary>
	/// Time of the last write, used to limit how often storage is touched.
	/// </summary>
	private float _lastWroteTime;
}
