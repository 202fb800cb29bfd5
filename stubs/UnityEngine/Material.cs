// Stand-in for the Unity engine: Material (property values only) and Shader.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
		/// <summary>
		/// An unknown name gives a new empty shader, cached under that name, unlike Unity, which
		/// returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) {
			Shader s;
			if (!s_Found.TryGetValue(name, out s)) s_Found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object {
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		internal Renderer owner;   // the renderer whose `material` made this copy

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name; shader = source.shader; renderQueue = source.renderQueue;
			m_Floats = source.m_Floats; m_Colors = source.m_Colors; m_Textures = source.m_Textures;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		// The tables are replaced, never changed in place, since Instantiate's field copy shares them.
		static Dictionary<string, T> With<T>(Dictionary<string, T> d, string k, T v) { return new Dictionary<string, T>(d) { [k] = v }; }
		public void SetFloat(string name, float value) { m_Floats = With(m_Floats, name, value); }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetColor(string name, Color value) { m_Colors = With(m_Colors, name, value); }
		public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : Color.white; }
		public void SetTexture(string name, Texture value) { m_Textures = With(m_Textures, name, value); }
		public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }
	}
}
