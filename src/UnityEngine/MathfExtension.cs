/*
 * Numeric helpers: range tests, distance and fractional part, the angle between two points,
 * splitting an integer into digits, and 2D cubic Bézier and Hermite curve points. BezierCurve
 * combines the per-axis Bézier functions.
 */
namespace UnityEngine {
	using System.Collections.Generic;

	public struct MathfExtension {
		public static bool Between(float value, float min, float max, bool _boundaryInclude = true) {
			// With _boundaryInclude true, Between(1, 1, 2) is true; with false it is false.
			if (_boundaryInclude) { return (min <= value) && (value <= max); }
			return (min < value) && ( value < max );
		}

		public static bool BetweenInt(int value, int min, int max, bool _boundaryInclude = true) {
			if (_boundaryInclude) { return (min <= value) && (value <= max); }
			return (min < value) && ( value < max);
		}

		/// <summary>
		///	数値間の距離
		/// </summary>
		public static float NumericalDistance(float v0, float v1) {
			return Mathf.Abs(v0 - v1);
		}

		/// <summary>
		///	整数を除いた数値を返す
		/// </summary>
		public static float Surplus(float realNumer) {
			// Uses Floor rather than truncation, so negative input also gives a fractional part in
			// [0, 1): -1.25 gives 0.75.
			return realNumer - Mathf.Floor(realNumer);
		}

		/// <summary>
		///	from ～ to: fromからtoへ向かう角度(度)を返す
		/// </summary>
		/// <param name="_from">起点</param>
		/// <param name="_to">方向ベクトル</param>
		public static float AngleFromVector2(Vector2 _from, Vector3 _to) {
			// Only the x and y of _to are used. Atan2 gives -180 to 180 degrees from +x, so going
			// from (0,0) to (0,1) returns 90.
			float _x = _to.x - _from.x;
			float _y = _to.y - _from.y;
			float _angle = Mathf.Atan2(_y, _x);
			return _angle * Mathf.Rad2Deg;
		}

		/// <summary>
		///	数値を各桁の値は格納されているint型の配列に格納されく
		/// </summary>
		public static int[] NumbersConvertToNumberArray(int _number) {
			return NumbersConvertToNumberStack(_number).ToArray();
		}

		/// <summary>
		/// 数値を各桁の値は格納されているスタックに格納してく
		/// </summary>
		public static Stack<int> NumbersConvertToNumberStack(int _number) {
			Stack<int> _stack = new Stack<int>();  // 各桁の数値が格納されている
			// The digit count comes from the decimal text, which includes a minus sign for
			// negatives. Lowest digits are pushed first, so for 305 the stack pops 3, 0, 5.
			int _sting_length = _number.ToString("D").Length;
			for (int i = 0; i < _sting_length; i++) {
				int _below = _number % 10;
				Debug.Log("桁 = " + (i + 1) + "数字" + _below);
				_stack.Push(_below);
				_number /= 10;
			}
			return _stack;
		}

		// ベジェ曲線用のX座標の各位置での値を取得
		public static float BezierCurveX(float x1, float x2, float x3, float x4, float t) {
			// At t = 0 the result is x1 and at t = 1 it is x4; t is not clamped.
			return Mathf.Pow(1.0f - t, 3) * x1 + 3 * Mathf.Pow(1.0f - t, 2.0f) * t * x2 + 3 * (1.0f - t) * Mathf.Pow(t, 2) * x3 + Mathf.Pow(t, 3) * x4;
		}

		// ベジェ曲線用のY座標の各位置での値を取得
		public static float BezierCurveY(float y1, float y2, float y3, float y4, float t) {
			return Mathf.Pow(1.0f - t, 3) * y1 + 3 * Mathf.Pow(1.0f - t, 2.0f) * t * y2 + 3 * (1.0f - t) * Mathf.Pow(t, 2) * y3 + Mathf.Pow(t, 3) * y4;
		}

		public static Vector2 BezierCurve(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, float t) {
			return new Vector2(BezierCurveX(p1.x, p2.x, p3.x, p4.x, t), BezierCurveY(p1.y, p2.y, p3.y, p4.y, t));
		}

		/// <summary>
		/// P0から大きく反れずに、P1に向かって移動する曲線
		/// </summary>
		/// <param name="p0">始点</param>
		/// <param name="v0">始点速度</param>
		/// <param name="p1">終点</param>
		/// <param name="v1">終点速度</param>
		/// <param name="t">経過時間</param>
		public static Vector2 HermiteCurve(Vector2 p0, Vector2 v0, Vector2 p1, Vector2 v1, float t) {
			// At t = 0.5 the four weights are 0.5, 0.125, 0.5 and -0.125, so the midpoint is the
			// average of p0 and p1 plus (v0 - v1) / 8.
			t = Mathf.Clamp01(t);
			float _t = t;
			float _t_pow2 = _t * _t;
			float _t_pow3 = _t * _t * _t;
			float _0__ = 2.0f * _t_pow3 - 3.0f * _t_pow2 + 1.0f;
			float v0__ = _t_pow3 - (2.0f * _t_pow2) + _t;
			float _1__ = -2.0f * _t_pow3 + 3.0f * _t_pow2;
			float v1__ = _t_pow3 - _t_pow2;

			float _x = p0.x * _0__ + v0.x * v0__ + p1.x * _1__ + v1.x * v1__;
			float _y = p0.y * _0__ + v0.y * v0__ + p1.y * _1__ + v1.y * v1__;

			return new Vector2(_x, _y);
		}

	}
}
