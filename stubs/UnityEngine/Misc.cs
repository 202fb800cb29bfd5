// Stand-in for the Unity engine: ScriptableObject, WWW.EscapeURL, Gizmos (no-op), the Android Java bridge as a logging device stand-in, SocialPlatforms.
using System;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject => (T)New(typeof(T));
	}

	public class WWW {
		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);
	}

	public static class Gizmos {
		public static Color color { get; set; }
		/// <summary>
		/// Draws nothing here, unlike Unity, which draws a solid box in the editor's Scene view.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// The device: every call is logged; answers are defaults, Get<float>("density") is 1, objects are new stand-ins.
	public class AndroidJavaObject : IDisposable {
		readonly string m_Class;
		public AndroidJavaObject(string className, params object[] args) { m_Class = className; Log("new", args); }
		void Log(string what, object[] args) =>
			Debug.Log("AndroidJava: " + m_Class + "." + what + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.m_Class : a?.ToString() ?? "null")) + ")");
		T Answer<T>(string name, object[] args) {
			Log(name, args);
			if (typeof(T) == typeof(float) && name == "density") return (T)(object)1f;
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name);
			return default;
		}
		public void Call(string methodName, params object[] args) => Log(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
		public void CallStatic(string methodName, params object[] args) => Log(methodName, args);
		public T Get<T>(string fieldName) => Answer<T>(fieldName, null);
		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, null);
		/// <summary>
		/// Releases nothing here, unlike Unity, where Dispose frees the reference held on the Java
		/// side.
		/// </summary>
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { }
}
