/*
 * Produces random vectors whose components come from Random.Range over a float interval. Overloads
 * can zero the axes that a Direction flag mask does not select.
 */
using UnityEngine;

public struct RandomUtility {
	/// <summary>
	/// Combined values are the sums of their axis bits, so XY = X | Y = 3 and All = 7.
	/// </summary>
	[System.Flags]
	public enum Direction { None = 0, X = 1, Y = 2, Z = 4, XY = 3, XZ = 5, YZ = 6, All = 7 }

	public static Vector3 Vector3Range(float _min, float _max) {
		return new Vector3(Random.Range(_min, _max), Random.Range(_min, _max), Random.Range(_min, _max));
	}

	public static Vector3 Vector3Range(float _min, float _max, Direction _direction) {
		Vector3 _result;
		_result = new Vector3(Random.Range(_min, _max), Random.Range(_min, _max), Random.Range(_min, _max));
		// An axis keeps its random value only if its bit is set. For Direction.XZ (5), y becomes 0
		// while x and z stay random. All three values are drawn either way.
		_result.x = ((_direction & Direction.X) != Direction.X) ? 0f : _result.x;
		_result.y = ((_direction & Direction.Y) != Direction.Y) ? 0f : _result.y;
		_result.z = ((_direction & Direction.Z) != Direction.Z) ? 0f : _result.z;
		return _result;
	}

	public static Vector3 Vector3Range(float _min, float _max, int _direction) {
		// Casts a plain integer mask to Direction. Bits above 7 do not affect the three axis
		// tests.
		Direction _direciton = (Direction)_direction;
		Vector3 _result;
		_result = new Vector3(Random.Range(_min, _max), Random.Range(_min, _max), Random.Range(_min, _max));
		_result.x = ((_direciton & Direction.X) != Direction.X) ? 0f : _result.x;
		_result.y = ((_direciton & Direction.Y) != Direction.Y) ? 0f : _result.y;
		_result.z = ((_direciton & Direction.Z) != Direction.Z) ? 0f : _result.z;
		return _result;
	}
}
