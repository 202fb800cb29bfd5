/*
 * Extension methods that replace one channel of a UI Graphic's color or of a Renderer's shared
 * material color. Each copies the color into the static scratch field, changes one channel and
 * writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Colorextension
{
	/// <summary>
	/// Scratch copy shared by every setter. Color is a struct, so a channel must be changed on a
	/// copy and then reassigned, or the change is lost.
	/// </summary>
	static Color _color;
	public static string ConvertToHexString(this Color color)
	{
		// Returns the text from Color.ToString.
		return color.ToString();
	}

	public static void SetAlpha(this Graphic _gr,float _alpha)
	{
		_color = _gr.color;
		_color.a = _alpha;
		_gr.color = _color;
	}

	public static void SetR(this Graphic _gr, float _r)
	{
		_color = _gr.color;
		_color.r = _r;
		_gr.color = _color;
	}

	public static void SetG(this Graphic _gr, float _g)
	{
		_color = _gr.color;
		_color.g = _g;
		_gr.color = _color;
	}

	public static void SetB(this Graphic _gr, float _b)
	{
		_color = _gr.color;
		_color.b = _b;
		_gr.color = _color;
	}

	public static void SetAlpha(this Renderer _mat, float _alpha)
	{
		// Works on sharedMaterial, so every renderer using that material sees the new value.
		_color = _mat.sharedMaterial.color;
		_color.a = _alpha;
		_mat.sharedMaterial.color = _color;
	}

	public static void SetR(this Renderer _mat, float _r)
	{
		_color = _mat.sharedMaterial.color;
		_color.r = _r;
		_mat.sharedMaterial.color = _color;
	}

	public static void SetG(this Renderer _mat, float _g)
	{
		_color = _mat.sharedMaterial.color;
		_color.g = _g;
		_mat.sharedMaterial.color = _color;
	}

	public static void SetB(this Renderer _mat, float _b)
	{
		_color = _mat.sharedMaterial.color;
		_color.b = _b;
		_mat.sharedMaterial.color = _color;
	}
}
