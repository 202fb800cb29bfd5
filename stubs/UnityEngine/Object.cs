// Stand-in for the Unity engine: Object (null-on-destroy, Destroy, Instantiate as a serialization-like deep copy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object {
	static int s_NextId;
	readonly int m_InstanceID = ++s_NextId;
	string m_Name = "";
	internal bool m_Destroyed;

	public string name { get => GetName(); set => SetName(value); }
	internal virtual string GetName() => m_Name;
	internal virtual void SetName(string v) => m_Name = v;
	public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
	public override int GetHashCode() => m_InstanceID;
	/// <summary>
	/// Equality here is by reference only, so a destroyed object's Equals(null) gives false.
	/// Unity's Equals compares the way == does, so there a destroyed object equals null.
	/// </summary>
	public override bool Equals(object o) => ReferenceEquals(this, o);

	static bool IsNull(Object o) => o is null || o.m_Destroyed;
	public static bool operator ==(Object a, Object b) {
		bool an = IsNull(a), bn = IsNull(b);
		return an || bn ? an && bn : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !IsNull(o);

	public static void Destroy(Object obj) => Destroy(obj, 0f);
	public static void Destroy(Object obj, float t) {
		if (IsNull(obj)) return;
		Engine.s_PendingDestroy.Add((obj, Time.s_Time + Math.Max(0f, t)));
	}
	public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
	public static void DontDestroyOnLoad(Object target) {
		// This marks the target's GameObject whether it is a root or a child. Unity keeps only
		// root GameObjects, or components on them, and logs a warning for a child.
		if (target is GameObject g) g.m_DontDestroy = true;
		else if (target is Component c) c.gameObject.m_DontDestroy = true;
	}

	public static Object FindObjectOfType(Type type) => FindAll(type).FirstOrDefault();
	public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T)).Cast<T>().ToArray();
	static IEnumerable<Object> FindAll(Type type) {
		foreach (var g in Engine.Objects) {
			if (!g.activeInHierarchy) continue;
			if (type.IsInstanceOfType(g)) yield return g;
			foreach (var c in g.m_Components.ToArray())
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
		}
	}

	// ---- Instantiate: copies a hierarchy like Unity's serialization does ----
	public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

	static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
		if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		if (original is GameObject || original is Component) {
			var src = original as GameObject ?? ((Component)original).gameObject;
			var root = CloneTree(src, map);
			var t = root.transform;
			t.m_LocalPosition = pos ?? src.transform.position;
			t.m_LocalRotation = rot ?? src.transform.rotation;
			root.name = src.name + "(Clone)";
			Engine.Activate(root);
			return (Object)map[original];
		}
		var o = (Object)New(original.GetType());
		CopyFields(original, o, map);
		o.name = original.name + "(Clone)";
		return o;
	}

	static GameObject CloneTree(GameObject src, Dictionary<object, object> map) {
		var list = new List<GameObject>();
		void Walk(GameObject g) { list.Add(g); foreach (var c in g.transform.m_Children) Walk(c.gameObject); }
		Walk(src);
		foreach (var g in list) {
			var n = new GameObject(g.name, false) { tag = g.tag, layer = g.layer, isStatic = g.isStatic };
			n.m_ActiveSelf = g.m_ActiveSelf;
			map[g] = n;
			foreach (var c in g.m_Components) {
				if (c.m_Destroyed) continue;
				var cc = (Component)New(c.GetType());
				cc.m_GameObject = n;
				n.m_Components.Add(cc);
				map[c] = cc;
			}
		}
		foreach (var g in list) {
			Transform t = g.transform, nt = ((GameObject)map[g]).transform;
			nt.m_LocalPosition = t.m_LocalPosition; nt.m_LocalRotation = t.m_LocalRotation; nt.m_LocalScale = t.m_LocalScale;
			if (g != src) { nt.m_Parent = (Transform)map[t.m_Parent]; nt.m_Parent.m_Children.Add(nt); }
		}
		foreach (var g in list)
			foreach (var c in g.m_Components) {
				if (c.m_Destroyed) continue;
				var cc = (Component)map[c];
				CopyFields(c, cc, map);
				if (c is Behaviour b) ((Behaviour)cc).m_Enabled = b.m_Enabled;
				if (cc is MonoBehaviour mb) Engine.s_Behaviours.Add(mb);
			}
		return (GameObject)map[src];
	}

	static readonly Assembly s_Engine = typeof(Object).Assembly;
	static readonly Dictionary<Type, FieldInfo[]> s_Fields = new();
	static bool IsCore(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);

	internal static object New(Type t) {
		try { return Activator.CreateInstance(t, true); } catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
	}

	// Fields a copy carries: all of the engine's own types, and Unity's serialized ones of game types.
	static FieldInfo[] FieldsOf(Type type) {
		lock (s_Fields) {
			if (s_Fields.TryGetValue(type, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object) && !IsCore(t); t = t.BaseType) {
				bool engine = t.Assembly == s_Engine;
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (engine || (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType, true)))
						l.Add(f);
			}
			return s_Fields[type] = l.ToArray();
		}
	}

	static bool IsPlainSerializable(Type t) => typeof(Events.UnityEventBase).IsAssignableFrom(t) ||
		(t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);

	static bool Serializable(Type t, bool container) {
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
		if (container && t.IsArray && t.GetArrayRank() == 1) return Serializable(t.GetElementType(), false);
		if (container && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
		if (t.IsValueType && t.Assembly == s_Engine) return true;
		return IsPlainSerializable(t);
	}

	static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0) {
		foreach (var f in FieldsOf(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
	}

	static object CopyValue(object v, Dictionary<object, object> map, int depth) {
		// A null field of a serializable plain class stays null in the copy. Unity's serialization
		// fills such a field with a new empty instance.
		if (v is null || v is string) return v;
		if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
		var t = v.GetType();
		if (t.IsPrimitive || t.IsEnum) return v;
		if (v is Delegate d) {
			Delegate r = null;
			foreach (var x in d.GetInvocationList())
				r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
			return r;
		}
		if (v is Array a && t.GetArrayRank() == 1) {
			var na = Array.CreateInstance(t.GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
			return na;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			var nl = (IList)Activator.CreateInstance(t);
			foreach (var x in (IList)v) nl.Add(CopyValue(x, map, depth));
			return nl;
		}
		// Beyond eight levels of nested plain classes, the copy shares the original instance by
		// reference. Unity's serializer stops at a nesting depth of ten and leaves deeper fields
		// unset.
		if (depth > 7 || (t.IsValueType && t.Assembly == s_Engine) || !IsPlainSerializable(t)) return v;
		var n = t.IsValueType ? v : New(t);
		CopyFields(v, n, map, depth + 1);
		return n;
	}
}
