// Stand-in for the Unity engine's PlayerPrefs: a JSON file in persistentDataPath (the engine is not available here).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Int and string preferences in persistentDataPath/PlayerPrefs.json, written on every change.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static Dictionary<string, object> s_Data;
		static string s_Dir;

		// The values of the current data folder, loaded when it changes.
		static Dictionary<string, object> Data
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (s_Data != null && dir == s_Dir) return s_Data;
				s_Dir = dir;
				s_Data = new Dictionary<string, object>();
				string file = Path.Combine(dir, FileName);
				if (!File.Exists(file)) return s_Data;
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
					{
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							int i;
							if (p.Value.ValueKind == JsonValueKind.String) s_Data[p.Name] = p.Value.GetString();
							else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out i)) s_Data[p.Name] = i;
						}
					}
				}
				catch (JsonException)
				{
					Debug.LogError("PlayerPrefs: " + file + " is not valid JSON; starting empty");
				}
				return s_Data;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Data[key] = value;
			// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
			// and writes them on Save or when the application quits.
			Save();
		}

		public static string GetString(string key)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString(string key, string value)
		{
			Data[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Data.Remove(key)) Save();
		}

		/// <summary>Writes the file.</summary>
		public static void Save()
		{
			Dictionary<string, object> data = Data;
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> kv in data)
					{
						if (kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
						else w.WriteString(kv.Key, (string)kv.Value);
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(Path.Combine(s_Dir, FileName), ms.ToArray());
			}
		}

		internal static void ClearCache()
		{
			s_Data = null;
			s_Dir = null;
		}
	}
}
