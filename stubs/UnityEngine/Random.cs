// Stand-in for the Unity engine: UnityEngine.Random.

namespace UnityEngine;

public static class Random {
	static System.Random s_Rng = new System.Random();
	// int: max exclusive (returns min when max <= min); float: both ends inclusive.
	public static int Range(int min, int max) => max <= min ? min : min + (int)(s_Rng.NextDouble() * ((long)max - min));
	public static float Range(float min, float max) => min + (max - min) * value;
	public static float value => (float)(s_Rng.Next(0, 16777217) / 16777216.0);
}
