using System;
public class DailyRewardPlayerData
{
	/// <summary>
	/// File name and keys under which the claim state is stored with Easy Save.
	/// </summary>
	private class SaveKeys
	{
		public const string FILE_PATH = "DailyRewardPlayerData.es3";

		public const string LAST_RECEIVE_DATE_TIME_KEY = "LAST_RECEIVE_DATE_TIME";

		public const string NEXT_TO_RECEIVE_INDEX_KEY = "NEXT_TO_RECEIVE_INDEX";
	}

	public int nextToReceiveIndex;

	public DateTime lastReceiveDateTime;

	public bool IsFirstTime = true;

	public int CurrentDayIndex { get => nextToReceiveIndex; set => nextToReceiveIndex = value; }

	public DateTime LastRewardDate { get => lastReceiveDateTime; set => lastReceiveDateTime = value; }

	public void LoadData()
	{
		nextToReceiveIndex = SaveSystem.LoadDataValue(SaveKeys.FILE_PATH, SaveKeys.NEXT_TO_RECEIVE_INDEX_KEY, 0);
		lastReceiveDateTime = SaveSystem.LoadDataValue(SaveKeys.FILE_PATH, SaveKeys.LAST_RECEIVE_DATE_TIME_KEY, default(DateTime));
	}

	public void SaveData()
	{
		SaveSystem.SaveDataValue(SaveKeys.FILE_PATH, SaveKeys.NEXT_TO_RECEIVE_INDEX_KEY, nextToReceiveIndex);
		SaveSystem.SaveDataValue(SaveKeys.FILE_PATH, SaveKeys.LAST_RECEIVE_DATE_TIME_KEY, lastReceiveDateTime);
	}

	public void DeleteData()
	{
		ES3.DeleteFile(new ES3SerializableSettings(SaveKeys.FILE_PATH));
	}
}
