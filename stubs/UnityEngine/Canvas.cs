// Stand-in for the Unity engine: Canvas, CanvasScaler, GraphicRaycaster (state only) and RectTransformUtility.
using UnityEngine.EventSystems;

namespace UnityEngine {
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour {
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public bool isRootCanvas { get { return Find(transform.parent) == null; } }
		// The nearest Canvas on t or its ancestors.
		internal static Canvas Find(Transform t) {
			for (; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) return c; }
			return null;
		}
	}

	// Screen rectangle of a UI element: screen centre + world (x, y) at the pivot, its rect scaled by lossyScale;
	// a root Canvas covers the screen.
	public static class RectTransformUtility {
		internal static Rect ScreenRect(RectTransform rt) {
			var canvas = rt.GetComponent<Canvas>();
			if (canvas != null && canvas.isRootCanvas) return new Rect(0f, 0f, Screen.width, Screen.height);
			Rect r = rt.rect;
			Vector3 s = rt.lossyScale, p = rt.position;
			return new Rect(Screen.width / 2f + p.x + r.x * s.x, Screen.height / 2f + p.y + r.y * s.y, r.width * s.x, r.height * s.y);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) {
			if (rect == null) return false;
			Rect r = ScreenRect(rect);
			return screenPoint.x >= Mathf.Min(r.xMin, r.xMax) && screenPoint.x <= Mathf.Max(r.xMin, r.xMax)
				&& screenPoint.y >= Mathf.Min(r.yMin, r.yMax) && screenPoint.y <= Mathf.Max(r.yMin, r.yMax);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			var world = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, rect.position.z);
			Vector3 l = rect.InverseTransformPoint(world);
			localPoint = new Vector2(l.x, l.y);
			return true;
		}
	}
}

namespace UnityEngine.UI {
	public class CanvasScaler : UIBehaviour { }

	public class GraphicRaycaster : BaseRaycaster {
		public override Camera eventCamera {
			get { var c = GetComponent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera; }
		}
	}
}
