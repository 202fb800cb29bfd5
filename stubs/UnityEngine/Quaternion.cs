// Stand-in for the Unity engine: Quaternion (Euler angles in Unity's Z, X, Y order, degrees).
using System;

namespace UnityEngine;

[Serializable]
public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

	public static Quaternion Inverse(Quaternion q) {
		float n = Dot(q, q);
		return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
	}
	public static Quaternion Normalize(Quaternion q) {
		float m = Mathf.Sqrt(Dot(q, q));
		return m < Mathf.Epsilon ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}

	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized;
		if (axis.sqrMagnitude == 0f) return identity;
		float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
	}
	// Unity applies z, then x, then y (in world axes): q = qy * qx * qz.
	public static Quaternion Euler(float x, float y, float z) {
		float hx = x * Mathf.Deg2Rad * 0.5f, hy = y * Mathf.Deg2Rad * 0.5f, hz = z * Mathf.Deg2Rad * 0.5f;
		Quaternion qx = new Quaternion(Mathf.Sin(hx), 0f, 0f, Mathf.Cos(hx));
		Quaternion qy = new Quaternion(0f, Mathf.Sin(hy), 0f, Mathf.Cos(hy));
		Quaternion qz = new Quaternion(0f, 0f, Mathf.Sin(hz), Mathf.Cos(hz));
		return qy * qx * qz;
	}
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	public Vector3 eulerAngles {
		get {
			Quaternion q = Normalize(this);
			float m02 = 2f * (q.x * q.z + q.w * q.y), m12 = 2f * (q.y * q.z - q.w * q.x), m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
			float m10 = 2f * (q.x * q.y + q.w * q.z), m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
			float m00 = 1f - 2f * (q.y * q.y + q.z * q.z), m20 = 2f * (q.x * q.z - q.w * q.y);
			float ex = Mathf.Asin(Mathf.Clamp(-m12, -1f, 1f)), ey, ez;
			if (Mathf.Abs(m12) < 0.9999f) { ey = Mathf.Atan2(m02, m22); ez = Mathf.Atan2(m10, m11); }
			else { ey = Mathf.Atan2(-m20, m00); ez = 0f; }
			return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
		}
		set => this = Euler(value);
	}
	static float Wrap(float a) { a = Mathf.Repeat(a, 360f); return a >= 360f - 1E-04f ? 0f : a; }

	public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}
