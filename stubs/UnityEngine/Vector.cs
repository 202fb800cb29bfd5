// Stand-in for the Unity engine: Vector2, Vector3, Vector4.
using System;

namespace UnityEngine;

[Serializable]
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0f, 0f);
	public static Vector2 one => new Vector2(1f, 1f);
	public static Vector2 up => new Vector2(0f, 1f);
	public static Vector2 right => new Vector2(1f, 0f);
	public float magnitude => Mathf.Sqrt(x * x + y * y);
	public float sqrMagnitude => x * x + y * y;
	public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
	public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
	/// <summary>
	/// HashCode.Combine is seeded per process, so hashes vary between runs, unlike Unity's, which
	/// mixes the component hashes with fixed shifts and XOR.
	/// </summary>
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
}

[Serializable]
public struct Vector3 {
	public const float kEpsilon = 1E-05f;
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float this[int i] { get => i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new IndexOutOfRangeException(); set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else throw new IndexOutOfRangeException(); } }
	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 one => new Vector3(1f, 1f, 1f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 down => new Vector3(0f, -1f, 0f);
	public static Vector3 left => new Vector3(-1f, 0f, 0f);
	public static Vector3 right => new Vector3(1f, 0f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);
	public static Vector3 back => new Vector3(0f, 0f, -1f);
	public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
	public float sqrMagnitude => x * x + y * y + z * z;
	public Vector3 normalized => Normalize(this);
	public void Normalize() { this = Normalize(this); }
	public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > kEpsilon ? v / m : zero; }
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	public static Vector3 Slerp(Vector3 a, Vector3 b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));
	// Direction turns by angle * t, length goes linearly from |a| to |b| (as Unity does).
	public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t) {
		float ma = a.magnitude, mb = b.magnitude;
		if (ma < kEpsilon || mb < kEpsilon) return LerpUnclamped(a, b, t);
		Vector3 da = a / ma, db = b / mb;
		float dot = Mathf.Clamp(Dot(da, db), -1f, 1f), len = ma + (mb - ma) * t;
		if (dot > 0.99999f) return LerpUnclamped(da, db, t).normalized * len;
		Vector3 perp = db - da * dot;
		if (perp.sqrMagnitude < 1E-10f) { perp = Cross(da, right); if (perp.sqrMagnitude < 1E-6f) perp = Cross(da, up); }
		perp.Normalize();
		float ang = Mathf.Acos(dot) * t;
		return (da * Mathf.Cos(ang) + perp * Mathf.Sin(ang)) * len;
	}
	public static Vector3 ClampMagnitude(Vector3 v, float maxLength) => v.sqrMagnitude > maxLength * maxLength ? v.normalized * maxLength : v;
	public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
	public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	/// <summary>
	/// As with Vector2, this hash differs from Unity's and changes from run to run.
	/// </summary>
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

[Serializable]
public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public float sqrMagnitude => Dot(this, this);
	public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
	public static bool operator ==(Vector4 a, Vector4 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector4 a, Vector4 b) => !(a == b);
	public override bool Equals(object o) => o is Vector4 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z) && w.Equals(v.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}
