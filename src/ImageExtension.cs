/*
 * Thin extension wrappers that set or read an Image's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ImageExtension
{
	public static void SetSprite(this Image self, Sprite sprite)
	{
		self.sprite = sprite;
	}

	public static Sprite GetSprite(this Image self)
	{
		return self.sprite;
	}
}
