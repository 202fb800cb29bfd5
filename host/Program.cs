// The start: builds the scenes, loads Scene_Title and runs commands (file or standard input) - see README.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Registers the two scene builders, loads the title and steps once before any command runs.
	/// After input ends or "quit", it destroys every root object and returns 1 if Engine counted
	/// exceptions, otherwise 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Engine.RegisterScene("Scene_Title", TitleScene.Build);
		Engine.RegisterScene("Scene_Main", MainScene.Build);
		Engine.LoadScene("Scene_Title");
		Engine.Step();
		// With a path argument, commands come from that file; without one, they come from standard
		// input.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			// Everything from the first '#' is dropped, so "tap Start # go" runs "tap Start".
			// Blank and comment-only lines are skipped without being echoed.
			int hash = line.IndexOf('#');
			string cmd = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
			if (cmd.Length == 0) continue;
			Console.WriteLine("> " + cmd);
			if (cmd == "quit") break;
			// A failing command, such as a missing argument or an inactive object, is reported and
			// the loop goes on with the next line.
			try { Run(cmd); }
			catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
		}
		// Quitting destroys the scene as Unity does, so OnDestroy runs (leaving the title saves).
		foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		if (Engine.ExceptionCount > 0)
		{
			Console.WriteLine(Engine.ExceptionCount + " exception(s) were logged");
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string cmd)
	{
		// Splits on any whitespace and drops empty entries, so a[0] is the verb and the rest are
		// its arguments.
		string[] a = cmd.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "wait": Engine.Run(F(a[1])); break;
			case "tap": Tap(a[1]); break;
			case "press": Engine.PointerDown(new Vector2(F(a[1]), F(a[2]))); Engine.Step(); break;
			case "move": Engine.PointerMove(new Vector2(F(a[1]), F(a[2]))); Engine.Step(); break;
			case "release": Engine.PointerUp(); Engine.Step(); break;
			case "swipe": Swipe(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4]))); break;
			// Key names match ignoring case, so "escape" finds KeyCode.Escape.
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Step(); break;
			case "type":
				// The text is the rest of the raw line after the field name rather than the split
				// words, so inner spaces survive: "type Name Ann  Lee" sets "Ann  Lee".
				int at = cmd.IndexOf(a[1], a[0].Length, StringComparison.Ordinal) + a[1].Length;
				Find(a[1]).GetComponent<InputField>().text = cmd.Substring(at).Trim();
				break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + a[0]); break;
		}
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so a hidden one fails here too.
	/// </summary>
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no active object " + name);
		return go;
	}

	// The screen point of an object's centre: a UI element's rectangle centre, or a 3D object's projection.
	public static Vector2 ScreenPoint(GameObject go)
	{
		Vector3 p = go.transform.position;
		// A UI position is read as an offset from the screen centre. On 1334x750, (-100, 50) gives
		// (567, 425).
		if (go.transform is RectTransform) return new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
		Vector3 s = Camera.main.WorldToScreenPoint(p);
		return new Vector2(s.x, s.y);
	}

	// Press and release on the centre of the active object name; no player can touch it off screen.
	public static void Tap(string name)
	{
		GameObject go = Find(name);
		if (OffScreen(go)) throw new Exception(name + " is off screen");
		Tap(ScreenPoint(go));
	}

	public static void Tap(Vector2 p)
	{
		Engine.PointerDown(p); Engine.Step();
		Engine.PointerUp(); Engine.Step();
	}

	public static void Swipe(Vector2 from, Vector2 to)
	{
		// The swipe covers about 0.2 s of frames; at FrameTime 1/60 that is 12 moves, and the last
		// one lands exactly on `to`.
		int frames = Mathf.RoundToInt(0.2f / Engine.FrameTime);
		Engine.PointerDown(from); Engine.Step();
		for (int i = 1; i <= frames; i++) { Engine.PointerMove(Vector2.Lerp(from, to, (float)i / frames)); Engine.Step(); }
		Engine.PointerUp(); Engine.Step();
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
			Console.WriteLine(t.name + ": " + Flat(t.text) + Off(t.gameObject));
		foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			Console.WriteLine(t.name + ": " + Flat(t.text));
		foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>())
			Console.WriteLine(b.name + (b.interactable ? " [button, interactable]" : " [button]") + Off(b.gameObject));
	}

	/// <summary>
	/// Null prints as empty, and line breaks become " | ", so each element stays on one output
	/// line.
	/// </summary>
	static string Flat(string s) { return (s ?? "").Replace("\r", "").Replace("\n", " | "); }

	// Marks a UI element whose centre lies outside the screen (slid away by a tween).
	static string Off(GameObject go) { return OffScreen(go) ? " (off screen)" : ""; }

	static bool OffScreen(GameObject go)
	{
		Vector2 p = ScreenPoint(go);
		// A point on an edge counts as on screen.
		return p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height;
	}
}
