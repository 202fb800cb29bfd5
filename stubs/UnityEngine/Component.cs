// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (messages by name, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object {
	internal GameObject m_GameObject;
	public GameObject gameObject => m_GameObject;
	public Transform transform => m_GameObject.transform;
	public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
	internal override string GetName() => m_GameObject.name;
	internal override void SetName(string v) => m_GameObject.name = v;

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public Renderer renderer => GetComponent<Renderer>();
	public Collider collider => GetComponent<Collider>();

	public T GetComponent<T>() => m_GameObject.GetComponent<T>();
	public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
	public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
	public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
	public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
	public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
	public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
	public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
	public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
	public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
}

public class Behaviour : Component {
	internal bool m_Enabled = true;
	public bool enabled {
		get => m_Enabled;
		set {
			if (m_Enabled == value) return;
			m_Enabled = value;
			// Only MonoBehaviours get Awake, OnEnable or OnDisable from this flag; other
			// Behaviours just store it, so a disabled AudioSource still reports isPlaying here,
			// while Unity stops its playback.
			if (this is MonoBehaviour mb) { if (value) mb.Activate(); else mb.Disable(); }
		}
	}
	public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour {
	internal bool m_Awoken, m_EnableSent, m_Started;

	// ---- messages found by name on the script's type, any access, base classes too ----
	static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new();
	static MethodInfo[] Methods(Type type, string name) {
		lock (s_Methods) {
			if (s_Methods.TryGetValue((type, name), out var r)) return r;
			var l = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !l.Any(x => x.GetParameters().Length == m.GetParameters().Length))
						l.Add(m);
			return s_Methods[(type, name)] = l.ToArray();
		}
	}
	internal static bool Has(Type type, string name) => Methods(type, name).Length > 0;

	// Calls the method (one argument if it takes one); false when there is none. Exceptions are logged.
	internal bool Call(string name, object arg = null) => Call(name, arg, out _);
	internal bool Call(string name, object arg, out object result) {
		result = null;
		var ms = Methods(GetType(), name);
		if (ms.Length == 0) return false;
		var m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms[0];
		try { result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
		catch (Exception e) { Debug.LogException(e); }
		return true;
	}

	internal void Activate() {
		if (Engine.s_Building || m_Destroyed || !m_GameObject.Live) return;
		if (!m_Awoken) { m_Awoken = true; Call("Awake"); }
		if (m_Enabled && !m_EnableSent && !m_Destroyed && m_GameObject.Live) { m_EnableSent = true; Call("OnEnable"); }
	}
	internal void Disable() {
		if (!m_EnableSent) return;
		m_EnableSent = false;
		Call("OnDisable");
	}
	internal bool CanRun => m_Started && m_Enabled && !m_Destroyed && m_GameObject.Live;

	// ---- coroutines ----
	public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
	public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
	public Coroutine StartCoroutine(string methodName, object value) {
		Call(methodName, value, out var r);
		if (r is IEnumerator e) return Coroutine.Start(this, e, methodName);
		Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
		return null;
	}
	public void StopCoroutine(string methodName) => Coroutine.Stop(this, c => c.m_Method == methodName);
	public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(this, c => c.m_Routine == routine);
	public void StopCoroutine(Coroutine routine) => Coroutine.Stop(this, c => c == routine);
	public void StopAllCoroutines() => Coroutine.Stop(this, c => true);
}
