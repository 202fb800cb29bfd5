using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Stores collections in PlayerPrefs as Base64 text of BinaryFormatter output. Element types must
/// be serializable, or Serialize throws.
/// </summary>
public static class PlayerPrefsUtility
{
	// 保存

	/// <summary>
	/// Save the list.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void SaveList<T>(string key, List<T> value)
	{
		// PlayerPrefs.Save is not called here; the write reaches disk whenever Unity flushes
		// prefs.
		PlayerPrefs.SetString(key, Serialize(value));
	}

	/// <summary>
	/// Saves the dictionary.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	/// <typeparam name="Key">The 1st type parameter.</typeparam>
	/// <typeparam name="Value">The 2nd type parameter.</typeparam>
	public static void SaveDict<Key, Value>(string key, Dictionary<Key, Value> value)
	{
		PlayerPrefs.SetString(key, Serialize(value));
	}

	// 読み込み

	/// <summary>
	/// Loads the list.
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="key">Key.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static List<T> LoadList<T>(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// A missing key yields a new empty collection, which is not written back.
			return Deserialize<List<T>>(PlayerPrefs.GetString(key));
		}
		else
			return new List<T>();
	}
	
	/// <summary>
	/// Loads the dict.
	/// </summary>
	/// <returns>The dict.</returns>
	/// <param name="key">Key.</param>
	/// <typeparam name="Key">The 1st type parameter.</typeparam>
	/// <typeparam name="Value">The 2nd type parameter.</typeparam>
	public static Dictionary<Key, Value> LoadDict<Key, Value>(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return Deserialize<Dictionary<Key, Value>>(PlayerPrefs.GetString(key));
		}
		else
			return new Dictionary<Key, Value>();
	}

	// シリアライズ

	/// <summary>
	/// Serialize the specified obj.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private static string Serialize<T>(T obj)
	{
		var b = new BinaryFormatter();
		var stream = new MemoryStream();
		
		b.Serialize(stream, obj);

		// GetBuffer returns the whole internal buffer, including unused capacity. The string can
		// therefore carry trailing zero bytes beyond the object.
		return System.Convert.ToBase64String(stream.GetBuffer());
	}

	// デシリアライズ
	/// <summary>
	/// Deserialize the specified str.
	/// </summary>
	/// <param name="str">String.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	private static T Deserialize<T>(string str)
	{
		var b = new BinaryFormatter();
		var stream = new MemoryStream(System.Convert.FromBase64String(str));

		// Reads one object from the start of the stream; any trailing bytes are left unread.
		return (T)b.Deserialize(stream);
	}
}
