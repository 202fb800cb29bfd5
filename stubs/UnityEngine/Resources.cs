// Stand-in for the Unity engine: Resources (files in the Resources/ folder beside the assemblies) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class TextAsset : Object {
	public byte[] bytes { get; internal set; } = new byte[0];
	public string text => new StreamReader(new MemoryStream(bytes), true).ReadToEnd();
	public override string ToString() => text;
}

public static class Resources {
	/// <summary>
	/// Unity also imports files such as .htm, .html, .yaml and .fnt as TextAsset, but here those
	/// give no object.
	/// </summary>
	static readonly string[] s_Text = { ".csv", ".txt", ".json", ".bytes", ".xml" };
	static readonly string[] s_Images = { ".png", ".jpg", ".jpeg" };
	static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

	public static Object Load(string path) => Load(path, typeof(Object));
	public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	public static Object Load(string path, Type type) {
		var full = Path.Combine(Root, path);
		var dir = Path.GetDirectoryName(full);
		if (!Directory.Exists(dir)) return null;
		return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full))
			.OrderBy(f => f, StringComparer.Ordinal).Select(f => Make(f, type)).FirstOrDefault(o => o is not null);
	}
	public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
	public static Object[] LoadAll(string path, Type type) {
		var full = Path.Combine(Root, path);
		IEnumerable<string> files = Directory.Exists(full) ? Directory.GetFiles(full) : Array.Empty<string>();
		var one = Load(path, type);
		return files.OrderBy(f => f, StringComparer.Ordinal).Select(f => Make(f, type)).Where(o => o is not null)
			.Concat(one is null ? Array.Empty<Object>() : new[] { one }).ToArray();
	}

	// Text files give a TextAsset; images give a blank object of the asked type (e.g. a Sprite) named after the file.
	static Object Make(string file, Type type) {
		var ext = Path.GetExtension(file).ToLowerInvariant();
		Object o = null;
		if (s_Text.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset { bytes = File.ReadAllBytes(file) };
		else if (s_Images.Contains(ext) && type != typeof(Object) && !type.IsAbstract) o = (Object)Object.New(type);
		if (o is not null) o.name = Path.GetFileNameWithoutExtension(file);
		return o;
	}
}
