/*
 * Converts between Unity colors with 0–1 channels and Inspector-style values on a 0–255 scale.
 * Every channel, alpha included, is divided or multiplied by 255.
 */
using UnityEngine;

/// <summary>
///	Color関連 staticUtility
/// </summary>
public static class ColorUtility {
	
	/// <summary>
	/// Inspector用
	/// 1: 　1 / 255 = 0.0039215
	/// </summary>
	public const float NormalizeVelue = 255f;

	/// <summary>
	/// ベクトルから色を返す
	/// </summary>
	public static Color ConvertingFromVector(Vector4 _vector) {
		// Each component maps straight to a channel, so (255, 128, 0, 255) becomes about (1,
		// 0.502, 0, 1). Values are not clamped, so 510 gives 2.
		return new Color(_vector.x / NormalizeVelue, _vector.y / NormalizeVelue, _vector.z / NormalizeVelue, _vector.w / NormalizeVelue);
	}

	public static Color NormalizedInspectorColor(float _r, float _g, float _b, float _a) {
		// Same scaling as ConvertingFromVector, with the four channels passed as separate
		// arguments.
		return new Color(_r / NormalizeVelue, _g / NormalizeVelue, _b / NormalizeVelue, _a / NormalizeVelue);
	}

	/// <summary>
	/// Inspector用
	/// Color型に格納されているデータをWindowsの値で使用できるように変換処理
	/// </summary>
	public static Vector4 ColorToVector(Color _color) {
		// Inverse of ConvertingFromVector: 0–1 channels become 0–255.
		return new Vector4(_color.r * ColorUtility.NormalizeVelue, _color.g * ColorUtility.NormalizeVelue, _color.b * ColorUtility.NormalizeVelue, _color.a * ColorUtility.NormalizeVelue);
	}
}
