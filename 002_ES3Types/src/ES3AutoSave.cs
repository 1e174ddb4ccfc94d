using UnityEngine;

public class ES3AutoSave : MonoBehaviour
{
	public bool saveChildren;

	private bool isQuitting;

	public void Awake()
	{
	}

	/// <summary>
	/// Unity calls this on exit before objects receive OnDestroy.
	/// </summary>
	public void OnApplicationQuit()
	{
	}

	public void OnDestroy()
	{
	}
}
