// Stand-in for the Unity engine: Color and Color32.
using System;

namespace UnityEngine;

[Serializable]
public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public float this[int i] { get => i == 0 ? r : i == 1 ? g : i == 2 ? b : i == 3 ? a : throw new IndexOutOfRangeException(); set { if (i == 0) r = value; else if (i == 1) g = value; else if (i == 2) b = value; else if (i == 3) a = value; else throw new IndexOutOfRangeException(); } }
	public static Color red => new Color(1f, 0f, 0f, 1f);
	public static Color green => new Color(0f, 1f, 0f, 1f);
	public static Color blue => new Color(0f, 0f, 1f, 1f);
	public static Color white => new Color(1f, 1f, 1f, 1f);
	public static Color black => new Color(0f, 0f, 0f, 1f);
	public static Color yellow => new Color(1f, 0.921568632f, 0.0156862754f, 1f);
	public static Color cyan => new Color(0f, 1f, 1f, 1f);
	public static Color magenta => new Color(1f, 0f, 1f, 1f);
	public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
	public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);
	public static Color clear => new Color(0f, 0f, 0f, 0f);
	public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;
	public static Color Lerp(Color a, Color b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Color LerpUnclamped(Color a, Color b, float t) {
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
	public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
	public static Color operator -(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
	public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
	public static Color operator *(Color a, float d) => new Color(a.r * d, a.g * d, a.b * d, a.a * d);
	public static Color operator *(float d, Color a) => a * d;
	public static Color operator /(Color a, float d) => new Color(a.r / d, a.g / d, a.b / d, a.a / d);
	public static bool operator ==(Color a, Color b) => (Vector4)a == (Vector4)b;
	public static bool operator !=(Color a, Color b) => !(a == b);
	public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
	public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	public override bool Equals(object o) => o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
	public override int GetHashCode() => ((Vector4)this).GetHashCode();
	public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

[Serializable]
public struct Color32 {
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	static byte B(float v) => (byte)Mathf.Round(Mathf.Clamp01(v) * 255f);
	public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
	public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	public static Color32 Lerp(Color32 a, Color32 b, float t) {
		t = Mathf.Clamp01(t);
		return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
	}
	public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
}
