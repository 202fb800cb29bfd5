using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does: a new save folder (or the same one for a restart),
/// the engine and the game's statics as in a new process, the start's scene builders.
/// </summary>
public static class TestSupport
{
	public static string SaveFolder { get; private set; }

	/// <summary>A first launch: empty save folder, empty ranking backend.</summary>
	public static void Launch(string scene = "Scene_Title", SystemLanguage language = SystemLanguage.English)
	{
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
		NCMB.NCMBStore.Reset();
		Restart(scene, language);
	}

	/// <summary>The app started again on the same save folder.</summary>
	public static void Restart(string scene = "Scene_Title", SystemLanguage language = SystemLanguage.English)
	{
		Engine.Reset();
		Application.systemLanguage = language;
		PreviewLabs.PlayerPrefs.ResetCache();
		SetStatic(typeof(SaveLoad), "m_Data", null);
		SetStatic(typeof(Localization), "m_Language", null);
		SetStatic(typeof(Localization), "m_HasBeenLocalizeDataLoad", false);
		((IDictionary)typeof(Localization).GetField("m_Dictionary", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		LocalizeUI.m_LocalizeList.Clear();
		SetStatic(typeof(Pauser), "m_isPause", false);
		Pauser.pauser.Clear();
		Engine.RegisterScene("Scene_Title", TitleScene.Build);
		Engine.RegisterScene("Scene_Main", MainScene.Build);
		Engine.LoadScene(scene);
		Engine.Step();
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	/// <summary>What the game printed (Debug.Log, Application.OpenURL, the device stand-in) while act ran.</summary>
	public static string Output(Action act)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// <summary>No exception or error was logged by the game.</summary>
	public static void AssertClean()
	{
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
