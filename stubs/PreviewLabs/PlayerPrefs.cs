// Stand-in for PreviewLabs.PlayerPrefs: string prefs cached in memory, written by Flush to one JSON file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "PreviewLabsPlayerPrefs.json";

		static Dictionary<string, string> s_Cache;
		static string s_Path;
		static DateTime s_Stamp;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); } }

		static DateTime StampOf(string path) { return File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue; }

		// The cache, read again from the file when the data folder or the file changed since it was read or written
		// (a new persistentDataPath or a deleted/replaced file after Engine.Reset gives a fresh read).
		static Dictionary<string, string> Prefs
		{
			get
			{
				string path = FilePath;
				if (s_Cache == null || path != s_Path || StampOf(path) != s_Stamp)
				{
					s_Path = path;
					s_Stamp = StampOf(path);
					s_Cache = s_Stamp == DateTime.MinValue ? new Dictionary<string, string>()
						: JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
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
			var prefs = Prefs;
			Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
			File.WriteAllText(s_Path, JsonSerializer.Serialize(prefs));
			s_Stamp = StampOf(s_Path);
		}
	}
}
