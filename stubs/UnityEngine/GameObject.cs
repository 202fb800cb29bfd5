// Stand-in for the Unity engine: GameObject (components, activation, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public partial class GameObject : Object {
	internal readonly List<Component> m_Components = new();
	internal bool m_ActiveSelf = true, m_DontDestroy, m_IsAsset;
	/// <summary>
	/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
	/// defined in the project is assigned.
	/// </summary>
	public string tag = "Untagged";
	public int layer;
	public bool isStatic;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, true) { }
	internal GameObject(string name, bool withTransform) {
		this.name = name;
		if (withTransform) m_Components.Add(new Transform { m_GameObject = this });
		Engine.s_Objects.Add(this);
	}

	public Transform transform => (Transform)m_Components[0];
	public bool activeSelf => m_ActiveSelf;
	public bool activeInHierarchy => m_ActiveSelf && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);
	// An asset (prefab) is the root made by Engine.Prefab and everything under it.
	internal bool IsAsset { get { var t = transform; while (t.m_Parent is not null) t = t.m_Parent; return t.gameObject.m_IsAsset; } }
	// Live: in the running scene, so it gets messages.
	internal bool Live => !m_Destroyed && activeInHierarchy && !IsAsset;

	public void SetActive(bool value) {
		if (m_ActiveSelf == value) return;
		bool was = Live;
		m_ActiveSelf = value;
		Engine.LiveChanged(this, was);
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) {
		if (typeof(Transform).IsAssignableFrom(type)) {
			var old = transform;
			if (type.IsInstanceOfType(old)) return old;
			var rt = (Transform)Activator.CreateInstance(type, true);
			rt.m_GameObject = this;
			rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent is not null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			foreach (var c in old.m_Children) { rt.m_Children.Add(c); c.m_Parent = rt; }
			old.m_Children.Clear(); old.m_Parent = null; old.m_Destroyed = true;
			m_Components[0] = rt;
			return rt;
		}
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
		var comp = (Component)Activator.CreateInstance(type, true);
		comp.m_GameObject = this;
		m_Components.Add(comp);
		if (comp is MonoBehaviour mb) { Engine.s_Behaviours.Add(mb); mb.Activate(); }
		return comp;
	}

	public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
	public Component GetComponent(Type type) {
		foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
		return null;
	}
	public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
	public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();

	IEnumerable<GameObject> Below(bool includeInactive) {
		if (!includeInactive && !activeInHierarchy) yield break;
		yield return this;
		foreach (var c in transform.m_Children.ToArray())
			foreach (var g in c.gameObject.Below(includeInactive)) yield return g;
	}
	IEnumerable<GameObject> Above(bool includeInactive) {
		for (var t = transform; t is not null; t = t.m_Parent)
			if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
	}
	public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
	public Component GetComponentInChildren(Type type) => Below(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c is not null);
	public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
	public T[] GetComponentsInChildren<T>(bool includeInactive) => Below(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
	public T GetComponentInParent<T>() => GetComponentsInParent<T>(false).FirstOrDefault();
	public Component GetComponentInParent(Type type) => Above(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c is not null);
	public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
	public T[] GetComponentsInParent<T>(bool includeInactive) => Above(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

	public static GameObject Find(string name) {
		if (name.Contains('/')) {
			var parts = name.Trim('/').Split('/', 2);
			var root = Engine.Objects.FirstOrDefault(g => g.transform.m_Parent is null && g.name == parts[0] && g.activeInHierarchy);
			if (root is null || parts.Length == 1) return root;
			var t = root.transform.Find(parts[1]);
			return t is not null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		if (!Live) return;
		bool got = false;
		foreach (var c in m_Components.ToArray())
			if (c is MonoBehaviour mb && !mb.m_Destroyed) got |= mb.Call(methodName, value);
		if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}
}
