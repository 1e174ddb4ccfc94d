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

	public void LoadData()
	{
	}

	public void SaveData()
	{
	}

	public void DeleteData()
	{
	}
}
