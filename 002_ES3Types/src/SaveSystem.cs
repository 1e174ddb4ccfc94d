using System.IO;
using ES3Internal;
using UnityEngine;

/// <summary>
/// The game's one save layer. Values go by key into Easy Save (.es3) files under
/// persistentDataPath, written through ES3XMLWriter; plain int flags go to PlayerPrefs.
/// </summary>
public static class SaveSystem
{
	/// <summary>File of the values saved without a file name (GameDataManager's calls).</summary>
	public const string GameDataFilePath = "GameData.es3";

	public static void SaveDataValue<T>(string filePath, string key, T value, ES3.EncryptionType encryption = ES3.EncryptionType.None)
	{
		var settings = new ES3SerializableSettings(filePath, encryption);
		ES3.Save(key, value, new ES3XMLWriter(new MemoryStream(), settings));
	}

	public static T LoadDataValue<T>(string filePath, string key, T defaultValue, ES3.EncryptionType encryption = ES3.EncryptionType.None)
	{
		return ES3.Load(key, defaultValue, new ES3SerializableSettings(filePath, encryption));
	}

	public static bool HasDataValue(string filePath, string key)
	{
		return ES3.KeyExists(key, new ES3SerializableSettings(filePath));
	}

	public static void SaveData<T>(string key, T value)
	{
		SaveDataValue(GameDataFilePath, key, value);
	}

	public static T LoadData<T>(string key, T defaultValue)
	{
		return LoadDataValue(GameDataFilePath, key, defaultValue);
	}
}
