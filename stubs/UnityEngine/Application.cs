// Stand-in for the Unity engine: Application (scene loading, URLs, system language, save folder).
using System;
using System.IO;

namespace UnityEngine;

// Only the languages the game tells apart.
public enum SystemLanguage { English, Japanese }

public static class Application {
	internal static string s_LoadedLevelName = "";
	static SystemLanguage? s_Language;

	public static string loadedLevelName => s_LoadedLevelName;
	// Done at the end of the frame, as Unity does.
	public static void LoadLevel(string name) => Engine.s_PendingLevel = name;
	public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

	// From LANG (ja* is Japanese, anything else English) unless set; Engine.Reset clears a set value.
	public static SystemLanguage systemLanguage {
		get => s_Language ?? ((Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English);
		set => s_Language = value;
	}

	// PERSISTENT_DATA_PATH, else ./save; created on use.
	public static string persistentDataPath {
		get {
			var p = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is { Length: > 0 } e ? e : "save");
			Directory.CreateDirectory(p);
			return p;
		}
	}

	internal static void Reset() { s_LoadedLevelName = ""; s_Language = null; }
}
