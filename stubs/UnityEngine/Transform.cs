// Stand-in for the Unity engine: Transform hierarchy and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World = 0, Self = 1 }

public class Transform : Component, IEnumerable {
	internal Vector3 m_LocalPosition;
	internal Quaternion m_LocalRotation = Quaternion.identity;
	internal Vector3 m_LocalScale = Vector3.one;
	internal Transform m_Parent;
	internal readonly List<Transform> m_Children = new();

	public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
	public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
	public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
	public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
	public Vector3 position {
		get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
		set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
	}
	public Quaternion rotation {
		get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
		set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
	}
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * Vector3.right;

	public Vector3 TransformPoint(Vector3 p) {
		var v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
		return m_Parent is null ? v : m_Parent.TransformPoint(v);
	}
	public Vector3 InverseTransformPoint(Vector3 p) {
		if (m_Parent is not null) p = m_Parent.InverseTransformPoint(p);
		var v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
		return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
	}
	static float Div(float a, float b) => b == 0f ? 0f : a / b;

	public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
		var q = Quaternion.Euler(eulers);
		if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q; else rotation = q * rotation;
	}

	// ---- hierarchy ----
	public Transform parent { get => m_Parent; set => SetParent(value, true); }
	public int childCount => m_Children.Count;
	/// <summary>
	/// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws a
	/// UnityException saying the child is out of bounds.
	/// </summary>
	public Transform GetChild(int index) => m_Children[index];
	public void SetParent(Transform p) => SetParent(p, true);
	public void SetParent(Transform p, bool worldPositionStays) {
		if (p is not null && p.m_Destroyed) p = null;
		if (ReferenceEquals(p, m_Parent)) return;
		for (var t = p; t is not null; t = t.m_Parent)
			if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: the new parent is a child of " + name); return; }
		bool was = gameObject.Live;
		Vector3 wp = position, ws = lossyScale;
		Quaternion wr = rotation;
		m_Parent?.m_Children.Remove(this);
		m_Parent = p;
		p?.m_Children.Add(this);
		if (worldPositionStays) {
			position = wp; rotation = wr;
			var ps = p is null ? Vector3.one : p.lossyScale;
			m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
		}
		Engine.LiveChanged(gameObject, was);
	}
	public Transform Find(string name) {
		var t = this;
		foreach (var part in name.Split('/')) {
			t = t.m_Children.Find(c => c.name == part);
			if (t is null) return null;
		}
		return t;
	}
	public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
}

// Position follows Unity: localPosition = the anchor reference point in the parent's rect + anchoredPosition.
public sealed class RectTransform : Transform {
	Vector2 m_AnchorMin = new(0.5f, 0.5f), m_AnchorMax = new(0.5f, 0.5f), m_Pivot = new(0.5f, 0.5f);
	public Vector2 sizeDelta;

	// The screen, centred on the world origin.
	static Rect ScreenRect => new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
	Rect ParentRect {
		get {
			if (m_Parent is RectTransform p) return p.rect;
			return ScreenRect;
		}
	}
	Vector2 AnchorRef {
		get {
			var r = ParentRect;
			var a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
			return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
		}
	}
	// Anchors keep the anchored position, as in Unity.
	Vector2 Keep(Action set) { var ap = anchoredPosition; set(); anchoredPosition = ap; return ap; }
	public Vector2 anchorMin { get => m_AnchorMin; set => Keep(() => m_AnchorMin = value); }
	public Vector2 anchorMax { get => m_AnchorMax; set => Keep(() => m_AnchorMax = value); }
	public Vector2 anchoredPosition {
		get { var r = AnchorRef; return new Vector2(m_LocalPosition.x - r.x, m_LocalPosition.y - r.y); }
		set { var r = AnchorRef; m_LocalPosition = new Vector3(value.x + r.x, value.y + r.y, m_LocalPosition.z); }
	}
	public Vector3 anchoredPosition3D {
		get { var a = anchoredPosition; return new Vector3(a.x, a.y, m_LocalPosition.z); }
		set { anchoredPosition = value; m_LocalPosition.z = value.z; }
	}
	// A root Canvas covers the screen, as in Unity.
	public Rect rect {
		get {
			var cv = GetComponent<Canvas>();
			if (cv is not null && cv.isRootCanvas) return ScreenRect;
			var pr = ParentRect;
			float w = pr.width * (m_AnchorMax.x - m_AnchorMin.x) + sizeDelta.x, h = pr.height * (m_AnchorMax.y - m_AnchorMin.y) + sizeDelta.y;
			return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
		}
	}
}
