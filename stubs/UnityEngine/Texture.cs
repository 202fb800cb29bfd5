// Stand-in for the Unity engine: Texture, Texture2D and Sprite (sizes only, no pixels).
namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }           // in pixels, like Unity
		public float pixelsPerUnit { get; private set; }
		// pivot is given normalized (0..1 of rect), as in Unity.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture != null ? texture.name : "" };
		}
	}
}
