// Stand-in for the Unity engine: UnityEngine.Random.
using System;

namespace UnityEngine;

public static class Random {
	static System.Random s_Rng = new System.Random();
	static int s_Seed;
	public static int seed { get => s_Seed; set { s_Seed = value; s_Rng = new System.Random(value); } }
	public static void InitState(int seed) { Random.seed = seed; }
	// int: max exclusive (returns min when max <= min); float: both ends inclusive.
	public static int Range(int min, int max) => max <= min ? min : min + (int)(s_Rng.NextDouble() * ((long)max - min));
	public static float Range(float min, float max) => min + (max - min) * value;
	public static float value => (float)(s_Rng.Next(0, 16777217) / 16777216.0);
	public static Vector2 insideUnitCircle {
		get { float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
	}
	public static Vector3 onUnitSphere {
		get { float z = Range(-1f, 1f), a = value * 2f * Mathf.PI, r = Mathf.Sqrt(1f - z * z); return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z); }
	}
	public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
}
