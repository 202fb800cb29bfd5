// Stand-in for the Unity engine: Renderer (materials, sorting, world bounds), MeshRenderer, TrailRenderer.
namespace UnityEngine {
	public class Renderer : Component {
		bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Material sharedMaterial {
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; }
		}
		// Like Unity, `material` gives this renderer its own copy on first access.
		public Material material {
			get {
				if (m_Materials.Length == 0 || m_Materials[0] == null) sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
				if (!ReferenceEquals(m_Materials[0].owner, this)) sharedMaterial = Own(m_Materials[0]);
				return m_Materials[0];
			}
			set { sharedMaterial = value; }
		}
		Material Own(Material src) { return new Material(src) { name = src.name + " (Instance)", owner = this }; }

		// World AABB of the MeshFilter's mesh bounds (its 8 corners through the Transform).
		public Bounds bounds {
			get {
				var f = GetComponent<MeshFilter>();
				return WorldBounds(transform, f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds());
			}
		}

		internal static Bounds WorldBounds(Transform t, Bounds local) {
			Vector3 c = local.center, e = local.extents, min = Vector3.zero, max = Vector3.zero;
			for (int i = 0; i < 8; i++) {
				var p = t.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
				if (i == 0) min = max = p; else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshRenderer : Renderer { }

	/// <summary>
	/// Unlike Unity's TrailRenderer, this empty stub has no trail settings such as time or width
	/// and no Clear, and its bounds come only from a MeshFilter, not from the trail.
	/// </summary>
	public class TrailRenderer : Renderer { }
}
