// Stand-in for the Unity engine: a perspective Camera (projection math only) and a fixed Screen.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; internal set; } = 1334;
		public static int height { get; internal set; } = 750;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first enabled camera on an active object tagged "MainCamera", oldest first.
		public static Camera main {
			get {
				foreach (var go in Engine.Objects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// The camera looks along +z of its transform (scale ignored); screen origin bottom-left;
		// screen z = distance along the view axis.
		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = l.z * TanHalf, w = h * aspect;
			return new Vector3((l.x / w + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = position.z * TanHalf, w = h * aspect;
			var l = new Vector3((position.x * 2f / Screen.width - 1f) * w, (position.y * 2f / Screen.height - 1f) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		// The ray starts on the near plane and points away from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position) {
			var p = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(p, (p - transform.position).normalized);
		}
	}
}
