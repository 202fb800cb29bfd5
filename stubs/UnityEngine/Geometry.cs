// Stand-in for the Unity engine: Rect, Bounds, Plane, Ray.
using System;

namespace UnityEngine;

[Serializable]
public struct Rect {
	float m_XMin, m_YMin, m_Width, m_Height;
	public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }
	public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
	public static Rect zero => new Rect(0f, 0f, 0f, 0f);
	public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
	public float x { get => m_XMin; set => m_XMin = value; }
	public float y { get => m_YMin; set => m_YMin = value; }
	public float width { get => m_Width; set => m_Width = value; }
	public float height { get => m_Height; set => m_Height = value; }
	public Vector2 position { get => new Vector2(m_XMin, m_YMin); set { m_XMin = value.x; m_YMin = value.y; } }
	public Vector2 size { get => new Vector2(m_Width, m_Height); set { m_Width = value.x; m_Height = value.y; } }
	public Vector2 center {
		get => new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f);
		set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
	}
	public Vector2 min { get => new Vector2(xMin, yMin); set { xMin = value.x; yMin = value.y; } }
	public Vector2 max { get => new Vector2(xMax, yMax); set { xMax = value.x; yMax = value.y; } }
	public float xMin { get => m_XMin; set { float xmax = xMax; m_XMin = value; m_Width = xmax - m_XMin; } }
	public float yMin { get => m_YMin; set { float ymax = yMax; m_YMin = value; m_Height = ymax - m_YMin; } }
	public float xMax { get => m_Width + m_XMin; set => m_Width = value - m_XMin; }
	public float yMax { get => m_Height + m_YMin; set => m_Height = value - m_YMin; }
	public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
	public bool Contains(Vector3 p) => Contains((Vector2)p);
	public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
	public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
	public static bool operator !=(Rect a, Rect b) => !(a == b);
	public override bool Equals(object o) => o is Rect r && this == r;
	public override int GetHashCode() => HashCode.Combine(x, y, width, height);
	public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

[Serializable]
public struct Bounds {
	Vector3 m_Center, m_Extents;
	public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
	public Vector3 center { get => m_Center; set => m_Center = value; }
	public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
	public Vector3 extents { get => m_Extents; set => m_Extents = value; }
	public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
	public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }
	public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
	public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
	public void Encapsulate(Bounds b) { Encapsulate(b.center - b.extents); Encapsulate(b.center + b.extents); }
	public void Expand(float amount) { amount *= 0.5f; m_Extents += new Vector3(amount, amount, amount); }
	public void Expand(Vector3 amount) { m_Extents += amount * 0.5f; }
	public bool Contains(Vector3 p) {
		Vector3 a = min, b = max;
		return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
	}
	public bool Intersects(Bounds o) {
		Vector3 a = min, b = max, c = o.min, d = o.max;
		return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
	}
	public static bool operator ==(Bounds a, Bounds b) => a.center == b.center && a.extents == b.extents;
	public static bool operator !=(Bounds a, Bounds b) => !(a == b);
	public override bool Equals(object o) => o is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
	public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);
	public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
}

[Serializable]
public struct Plane {
	Vector3 m_Normal; float m_Distance;
	public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
	public Plane(Vector3 inNormal, float d) { m_Normal = inNormal.normalized; m_Distance = d; }
	public Plane(Vector3 a, Vector3 b, Vector3 c) { m_Normal = Vector3.Cross(b - a, c - a).normalized; m_Distance = -Vector3.Dot(m_Normal, a); }
	public Vector3 normal { get => m_Normal; set => m_Normal = value; }
	public float distance { get => m_Distance; set => m_Distance = value; }
	public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { this = new Plane(inNormal, inPoint); }
	public void Set3Points(Vector3 a, Vector3 b, Vector3 c) { this = new Plane(a, b, c); }
	public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(m_Normal, p) + m_Distance;
	public bool GetSide(Vector3 p) => GetDistanceToPoint(p) > 0f;
	public bool SameSide(Vector3 a, Vector3 b) { float da = GetDistanceToPoint(a), db = GetDistanceToPoint(b); return (da > 0f && db > 0f) || (da <= 0f && db <= 0f); }
	public bool Raycast(Ray ray, out float enter) {
		float vdot = Vector3.Dot(ray.direction, m_Normal), ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
		if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
		enter = ndot / vdot;
		return enter > 0f;
	}
	public override string ToString() => string.Format("(normal:{0}, distance:{1:F1})", m_Normal, m_Distance);
}

[Serializable]
public struct Ray {
	Vector3 m_Origin, m_Direction;
	public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
	public Vector3 origin { get => m_Origin; set => m_Origin = value; }
	public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
	public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
	public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
}
