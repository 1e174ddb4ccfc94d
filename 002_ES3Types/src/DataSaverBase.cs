using UnityEngine;

public abstract class DataSaverBase<T> : SingletonMonoBehaviour<T>, IDataSaver where T : DataSaverBase<T>, new()
{
	public override void Initialize()
	{
		LoadData();
	}

	public abstract void SaveData();

	public abstract void LoadData();

	/// <summary>
	/// Unity calls this with pause true when the app goes to the background.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
			SaveData();
	}

	protected DataSaverBase()
	{
	}
}
