// Stand-in for the Unity engine: Rect, Bounds, Ray.
using System;

namespace UnityEngine;

[Serializable]
public struct Rect {
	float m_XMin, m_YMin, m_Width, m_Height;
	public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }
	public float x { get => m_XMin; set => m_XMin = value; }
	public float y { get => m_YMin; set => m_YMin = value; }
	public float width { get => m_Width; set => m_Width = value; }
	public float height { get => m_Height; set => m_Height = value; }
	public float xMin { get => m_XMin; set { float xmax = xMax; m_XMin = value; m_Width = xmax - m_XMin; } }
	public float yMin { get => m_YMin; set { float ymax = yMax; m_YMin = value; m_Height = ymax - m_YMin; } }
	public float xMax { get => m_Width + m_XMin; set => m_Width = value - m_XMin; }
	public float yMax { get => m_Height + m_YMin; set => m_Height = value - m_YMin; }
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
	public bool Intersects(Bounds o) {
		Vector3 a = min, b = max, c = o.min, d = o.max;
		return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
	}
	/// <summary>
	/// This stub defines Equals but no == or != operator for Bounds, unlike Unity, which defines
	/// both, so comparing two Bounds with == does not compile against it.
	/// </summary>
	public override bool Equals(object o) => o is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
	public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);
	public override string ToString() => string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
}

[Serializable]
public struct Ray {
	Vector3 m_Origin, m_Direction;
	public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
	public Vector3 origin { get => m_Origin; set => m_Origin = value; }
	public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
	public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
}
