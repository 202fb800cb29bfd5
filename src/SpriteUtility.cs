/*
 * Loads all sprites sliced from one Resources file and returns the first one with the given name,
 * or null if none matches.
 */
using UnityEngine;
using System;

/// <summary>
/// Spriteに対するUtilityクラス
/// </summary>
public static class SpriteUtility
{
	public static Sprite ResourceLoadFromMultipleSprite(string _fileName, string _spriteName) {
		Sprite[] sprites = Resources.LoadAll<Sprite>(_fileName);
		return Array.Find(sprites, (sprite) => sprite.name.Equals(_spriteName));
	}
	
}
