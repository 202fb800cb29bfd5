// Stand-in for the Unity engine: Application (scene loading, URLs, system language, save folder).
using System;
using System.IO;

namespace UnityEngine;

public enum SystemLanguage {
	Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
	Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
	Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
	Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
}

public static class Application {
	internal static string s_LoadedLevelName = "";
	static SystemLanguage? s_Language;

	public static string loadedLevelName => s_LoadedLevelName;
	// Done at the end of the frame, as Unity does.
	public static void LoadLevel(string name) => Engine.s_PendingLevel = name;
	public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
	public static void Quit() => Debug.Log("Application.Quit");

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
