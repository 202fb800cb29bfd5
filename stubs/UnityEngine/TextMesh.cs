// Stand-in for the Unity engine: TextMesh (3D text; values only) and TextAnchor.
namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public TextAnchor anchor { get; set; }
	}
}
