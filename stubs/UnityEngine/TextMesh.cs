// Stand-in for the Unity engine: TextMesh (3D text; values only) and TextAnchor.
namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component {
		public string text { get; set; } = "";
	}
}
