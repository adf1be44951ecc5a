// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// In memory; when PLAYERPREFS_FILE names a file, read from it at first use and written on each change
	// as {"int":{...},"float":{...},"string":{...}}.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		static Dictionary<string, string> strings = new Dictionary<string, string>();
		static bool loaded;

		static string FilePath { get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

		static void Load()
		{
			if (loaded) return;
			loaded = true;
			string file = FilePath;
			if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
			Dictionary<string, JsonElement> data = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file));
			JsonElement part;
			if (data.TryGetValue("int", out part)) ints = part.Deserialize<Dictionary<string, int>>();
			if (data.TryGetValue("float", out part)) floats = part.Deserialize<Dictionary<string, float>>();
			if (data.TryGetValue("string", out part)) strings = part.Deserialize<Dictionary<string, string>>();
		}

		static void Save()
		{
			string file = FilePath;
			if (string.IsNullOrEmpty(file)) return;
			Dictionary<string, object> data = new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } };
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}

		// Callers Load() first: loading replaces the dictionaries.
		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			ints.Remove(key);
			floats.Remove(key);
			strings.Remove(key);
			into[key] = value;
			Save();
		}

		static T Get<T>(Dictionary<string, T> from, string key, T defaultValue)
		{
			T value;
			return from.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Load();
			return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key);
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { Load(); return Get(strings, key, defaultValue); }

		public static void SetString(string key, string value) { Load(); Set(strings, key, value); }

		public static int GetInt(string key, int defaultValue) { Load(); return Get(ints, key, defaultValue); }

		public static void SetInt(string key, int value) { Load(); Set(ints, key, value); }

		public static float GetFloat(string key, float defaultValue) { Load(); return Get(floats, key, defaultValue); }

		public static void SetFloat(string key, float value) { Load(); Set(floats, key, value); }

		// Host.Reset: forget everything in memory (the file is left as it is).
		internal static void Clear()
		{
			loaded = true;
			ints.Clear();
			floats.Clear();
			strings.Clear();
		}
	}
}
