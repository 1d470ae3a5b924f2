// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept as JSON in prefs.json in the folder named
// by the environment variable UNITY_PREFS_DIR (default: "prefs" under the current directory). Every set,
// delete and Save writes the file through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
public static class PlayerPrefs
{
	internal sealed class Store
	{
		public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
		public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
	}
	internal static Store store;

	static string FilePath
	{
		get { return Path.Combine(Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "prefs"), "prefs.json"); }
	}

	static Store S
	{
		get
		{
			if (store == null)
				store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
			return store;
		}
	}

	public static void Save()
	{
		string p = FilePath;
		Directory.CreateDirectory(Path.GetDirectoryName(p));
		File.WriteAllText(p, JsonSerializer.Serialize(S));
	}

	public static int GetInt(string key, int defaultValue = 0) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
	public static float GetFloat(string key, float defaultValue = 0f) { float v; return S.floats.TryGetValue(key, out v) ? v : defaultValue; }
	public static string GetString(string key, string defaultValue = "") { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
	public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
	public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
	public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; Save(); }
	public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
	public static void DeleteKey(string key) { Remove(key); Save(); }
	public static void DeleteAll() { store = new Store(); Save(); }

	static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
}
}
