// Stand-in for the Unity engine: Quaternion (Euler angles in Unity's Z, X, Y order, degrees).
using System;

namespace UnityEngine;

[Serializable]
public struct Quaternion {
	public const float kEpsilon = 1E-06f;
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public float this[int i] { get => i == 0 ? x : i == 1 ? y : i == 2 ? z : i == 3 ? w : throw new IndexOutOfRangeException(); set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else if (i == 3) w = value; else throw new IndexOutOfRangeException(); } }
	public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
	public void Set(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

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
	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

	public static Quaternion Inverse(Quaternion q) {
		float n = Dot(q, q);
		return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
	}
	public static Quaternion Normalize(Quaternion q) {
		float m = Mathf.Sqrt(Dot(q, q));
		return m < Mathf.Epsilon ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}
	public Quaternion normalized => Normalize(this);
	public void Normalize() { this = Normalize(this); }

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

	public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
		Vector3 f = forward.normalized;
		if (f.sqrMagnitude == 0f) return identity;
		Vector3 r = Vector3.Cross(upwards, f);
		if (r.sqrMagnitude < 1E-10f) return FromToRotation(Vector3.forward, f);
		r.Normalize();
		Vector3 u = Vector3.Cross(f, r);
		return FromBasis(r, u, f);
	}

	// Rotation whose matrix has the columns r, u, f.
	static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
		float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
		float tr = m00 + m11 + m22, s;
		if (tr > 0f) { s = Mathf.Sqrt(tr + 1f) * 2f; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
		if (m00 > m11 && m00 > m22) { s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f; return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
		if (m11 > m22) { s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f; return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
		s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
		return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
	}

	public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 a = from.normalized, b = to.normalized;
		if (a.sqrMagnitude == 0f || b.sqrMagnitude == 0f) return identity;
		Vector3 axis = Vector3.Cross(a, b);
		float dot = Vector3.Dot(a, b);
		if (axis.sqrMagnitude < 1E-12f) {
			if (dot > 0f) return identity;
			axis = Vector3.Cross(a, Vector3.right);
			if (axis.sqrMagnitude < 1E-6f) axis = Vector3.Cross(a, Vector3.up);
			return AngleAxis(180f, axis);
		}
		return AngleAxis(Mathf.Atan2(axis.magnitude, dot) * Mathf.Rad2Deg, axis);
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t) {
		float d = Dot(a, b);
		if (d < 0f) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		float wa, wb;
		if (d > 0.9995f) { wa = 1f - t; wb = t; }
		else {
			float th = Mathf.Acos(d), s = Mathf.Sin(th);
			wa = Mathf.Sin((1f - t) * th) / s; wb = Mathf.Sin(t * th) / s;
		}
		return Normalize(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
	}
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) {
		if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
	}
	public static float Angle(Quaternion a, Quaternion b) {
		float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
		return d > 1f - kEpsilon ? 0f : Mathf.Acos(d) * 2f * Mathf.Rad2Deg;
	}
	public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
		float angle = Angle(from, to);
		return angle == 0f ? to : SlerpUnclamped(from, to, Mathf.Min(1f, maxDegreesDelta / angle));
	}

	public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}
