using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The save layer: keyed values in a file under persistentDataPath (the files the game names, such
/// as "СurrenciesData.es3"). Smallest form; the save issue owns it.
/// </summary>
public static class SaveSystem
{
	public static void SaveDataValue<T>(string filePath, string key, T value, bool encrypt = false)
	{
		JsonObject data = ReadFile(filePath);
		data[key] = IsPlain(typeof(T)) ? JsonValue.Create(value) : JsonNode.Parse(JsonUtility.ToJson(new Box<T> { Value = value }))["Value"]?.DeepClone();
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FullPath(filePath), data.ToJsonString());
	}

	public static T LoadDataValue<T>(string filePath, string key, T defaultValue, bool encrypt = false)
	{
		JsonNode node = ReadFile(filePath)[key];
		if (node == null)
			return defaultValue;
		return IsPlain(typeof(T)) ? node.GetValue<T>() : JsonUtility.FromJson<Box<T>>(new JsonObject { ["Value"] = node.DeepClone() }.ToJsonString()).Value;
	}

	[Serializable]
	private class Box<T>
	{
		public T Value;
	}

	private static bool IsPlain(Type type) => type.IsPrimitive || type == typeof(string);

	private static string FullPath(string filePath) => Path.Combine(Application.persistentDataPath, filePath);

	private static JsonObject ReadFile(string filePath)
	{
		string path = FullPath(filePath);
		return File.Exists(path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(path)) : new JsonObject();
	}
}
