// Stand-in for the Unity engine: the driver that does the player's part (scenes, frames, input, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public const float FrameTime = 1f / 60f;
	public static int ExceptionCount, ErrorCount;

	internal static readonly List<GameObject> s_Objects = new();          // every GameObject, oldest first
	internal static readonly List<MonoBehaviour> s_Behaviours = new();    // every MonoBehaviour, oldest first
	internal static readonly List<(Object obj, double time)> s_PendingDestroy = new();
	static readonly Dictionary<string, Action> s_Scenes = new();
	internal static bool s_Building;
	internal static string s_PendingLevel;
	internal static event Action OnReset;   // other engine files clear their static state here

	// Live (not destroyed), non-prefab GameObjects, oldest first; inactive ones included.
	internal static IEnumerable<GameObject> Objects => s_Objects.Where(g => !g.m_Destroyed && !g.IsAsset).ToArray();

	public static void Reset() {
		foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
		s_Objects.Clear(); s_Behaviours.Clear(); s_PendingDestroy.Clear(); Coroutine.s_All.Clear();
		s_PendingLevel = null; s_Building = false;
		ExceptionCount = ErrorCount = 0;
		Time.Reset(); Input.Reset(); Application.Reset(); PlayerPrefs.Reload();
		OnReset?.Invoke();
	}

	public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

	public static void LoadScene(string name) {
		s_PendingLevel = null;
		foreach (var g in s_Objects.ToArray())
			if (!g.m_Destroyed && g.transform.m_Parent is null && !g.m_DontDestroy) DestroyNow(g);
		Purge();
		if (!s_Scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' couldn't be loaded: no scene registered under that name."); return; }
		s_Building = true;
		try { build(); } finally { s_Building = false; }
		Application.s_LoadedLevelName = name;
		foreach (var g in s_Objects.ToArray()) if (g.Live) Activate(g);
	}

	public static void Step() {
		Input.BeginFrame();
		Time.Advance();
		foreach (var mb in s_Behaviours.ToArray())
			if (!mb.m_Started && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.Live) {
				mb.m_Started = true;
				if (mb.Call("Start", null, out var r) && r is IEnumerator e) mb.StartCoroutine(e);
			}
		Time.s_FixedAccum += Time.deltaTime;
		// At most eight fixed steps run in one frame, and a step starts once the accumulator
		// reaches 99.9% of fixedDeltaTime; Unity bounds the catch-up through Time.maximumDeltaTime
		// rather than a step count.
		for (int n = 0; n < 8 && Time.s_FixedAccum >= Time.fixedDeltaTime * 0.999f && Time.fixedDeltaTime > 0f; n++) {
			Time.s_FixedAccum -= Time.fixedDeltaTime;
			Time.s_InFixed = true;
			try { Send("FixedUpdate"); Physics.Simulate(Time.fixedDeltaTime); } finally { Time.s_InFixed = false; }
		}
		Send("Update");
		Coroutine.Tick();
		Send("LateUpdate");
		for (int i = 0; i < s_PendingDestroy.Count; i++)
			if (s_PendingDestroy[i].time <= Time.s_Time) { var o = s_PendingDestroy[i].obj; s_PendingDestroy.RemoveAt(i--); DestroyNow(o); }
		Purge();
		if (s_PendingLevel != null) LoadScene(s_PendingLevel);
	}

	public static void Run(float seconds) {
		for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
	}

	public static void PointerDown(Vector2 screen) => Input.s_Events.Enqueue((1, screen));
	public static void PointerMove(Vector2 screen) => Input.s_Events.Enqueue((0, screen));
	public static void PointerUp() => Input.s_Events.Enqueue((2, default));
	public static void PressKey(KeyCode key) => Input.s_PendingKeys.Add(key);

	public static void SetField(object target, string name, object value) {
		for (var t = target.GetType(); t != null; t = t.BaseType) {
			var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
		}
		throw new MissingFieldException(target.GetType().Name, name);
	}
	static object Convert(object v, Type t) {
		if (v == null || t.IsInstanceOfType(v)) return v;
		if (t.IsArray && v is IEnumerable e) {
			var l = e.Cast<object>().ToArray();
			var a = Array.CreateInstance(t.GetElementType(), l.Length);
			for (int i = 0; i < l.Length; i++) a.SetValue(Convert(l[i], t.GetElementType()), i);
			return a;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v is IEnumerable e2) {
			var l = (IList)Activator.CreateInstance(t);
			foreach (var x in e2) l.Add(Convert(x, t.GetGenericArguments()[0]));
			return l;
		}
		if (t.IsEnum) return Enum.ToObject(t, v);
		return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static GameObject Prefab(string name) => new GameObject(name) { m_IsAsset = true };

	// ---- lifecycle helpers for the other engine files ----
	static void Send(string message) {
		foreach (var mb in s_Behaviours.ToArray())
			if (mb.CanRun && MonoBehaviour.Has(mb.GetType(), message)) mb.Call(message);
	}

	static void ForActive(GameObject root, Action<GameObject> act) {
		act(root);
		foreach (var c in root.transform.m_Children.ToArray())
			if (c.gameObject.m_ActiveSelf && !c.m_Destroyed) ForActive(c.gameObject, act);
	}

	internal static void Activate(GameObject root) {
		if (s_Building || !root.Live) return;
		ForActive(root, g => { foreach (var c in g.m_Components.ToArray()) if (c is MonoBehaviour mb) mb.Activate(); });
	}

	// After activeSelf, the parent or destruction changed: sends OnEnable/OnDisable when liveness changed.
	internal static void LiveChanged(GameObject g, bool was) {
		bool now = g.Live;
		if (!was && now) Activate(g);
		else if (was && !now) ForActive(g, x => {
			foreach (var c in x.m_Components.ToArray())
				if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.Disable(); }
		});
	}

	internal static void DestroyNow(Object obj) {
		if (obj is null || obj.m_Destroyed) return;
		if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
		if (obj is GameObject g) {
			var all = new List<GameObject>();
			void Walk(GameObject x) { all.Add(x); foreach (var c in x.transform.m_Children) Walk(c.gameObject); }
			Walk(g);
			var mbs = all.SelectMany(x => x.m_Components.OfType<MonoBehaviour>()).ToArray();
			foreach (var mb in mbs) { mb.StopAllCoroutines(); mb.Disable(); }
			foreach (var mb in mbs) if (mb.m_Awoken && !mb.m_Destroyed) mb.Call("OnDestroy");
			foreach (var x in all) { x.m_Destroyed = true; foreach (var c in x.m_Components) c.m_Destroyed = true; }
			g.transform.m_Parent?.m_Children.Remove(g.transform);
			return;
		}
		if (obj is Component comp) {
			if (comp is MonoBehaviour mb) {
				mb.StopAllCoroutines(); mb.Disable();
				if (mb.m_Awoken) mb.Call("OnDestroy");
			}
			comp.m_Destroyed = true;
			comp.m_GameObject.m_Components.Remove(comp);
			return;
		}
		obj.m_Destroyed = true;
	}

	static void Purge() {
		s_Objects.RemoveAll(g => g.m_Destroyed);
		s_Behaviours.RemoveAll(b => b.m_Destroyed);
	}
}
