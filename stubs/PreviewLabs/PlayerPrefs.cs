// Stand-in for PreviewLabs.PlayerPrefs: string prefs cached in memory, written by Flush to one JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "PreviewLabsPlayerPrefs.json";

		static Dictionary<string, string> s_Cache;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); } }

		// Read from the file on first use (and after ResetCache).
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_Cache == null)
				{
					s_Cache = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
						: new Dictionary<string, string>();
				}
				return s_Cache;
			}
		}

		// Drops the cache: the next call reads the file again (unflushed changes are lost, as when the app is killed).
		public static void ResetCache()
		{
			s_Cache = null;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		public static void Flush()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
