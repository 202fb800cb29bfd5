// Stand-in for the Unity engine: Mesh (geometry arrays, bounds) and MeshFilter.

namespace UnityEngine {
	public sealed class Mesh : Object {
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];   // the arrays are never changed in place (copies may share them)
		internal MeshFilter owner;   // the filter whose `mesh` made this copy

		public Bounds bounds { get; set; }
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = Copy(value); } }
		// Like Unity, assigning triangles recalculates the bounds.
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = Copy(value); RecalculateBounds(); } }

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public void RecalculateBounds() {
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = m_Vertices[0], max = min;
			foreach (var v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// Arrays are never written in place, so sharing them is safe.
		internal Mesh Duplicate() {
			return new Mesh { name = name, bounds = bounds, m_Vertices = m_Vertices, m_Normals = m_Normals, m_Uv = m_Uv, m_Triangles = m_Triangles };
		}
	}

	public sealed class MeshFilter : Component {
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		// Like Unity: the first access makes this filter its own copy of the shared mesh.
		public Mesh mesh {
			get {
				if (m_Mesh != null && !ReferenceEquals(m_Mesh.owner, this)) {
					m_Mesh = m_Mesh.Duplicate(); m_Mesh.name = m_Mesh.name + " Instance"; m_Mesh.owner = this;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; if (value != null) value.owner = this; }
		}
	}
}
