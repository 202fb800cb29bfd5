// Stand-in for the Unity engine: Mesh (geometry arrays, sub-meshes, bounds) and MeshFilter.
using System;
using System.Linq;

namespace UnityEngine {
	public sealed class Mesh : Object {
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0], m_Uv2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		Vector4[] m_Tangents = new Vector4[0];
		int[][] m_Sub = { new int[0] };   // never changed in place (copies may share it)
		internal MeshFilter owner;   // the filter whose `mesh` made this copy

		public Bounds bounds { get; set; }
		public int vertexCount { get { return m_Vertices.Length; } }
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = Copy(value); } }
		public Vector2[] uv2 { get { return (Vector2[])m_Uv2.Clone(); } set { m_Uv2 = Copy(value); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = Copy(value); } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = Copy(value); } }
		// Like Unity, assigning triangles makes a single sub-mesh and recalculates the bounds.
		public int[] triangles {
			get { return m_Sub.SelectMany(t => t).ToArray(); }
			set { m_Sub = new[] { Copy(value) }; RecalculateBounds(); }
		}
		public int subMeshCount {
			get { return m_Sub.Length; }
			set { var s = new int[Math.Max(value, 1)][]; for (int i = 0; i < s.Length; i++) s[i] = i < m_Sub.Length ? m_Sub[i] : new int[0]; m_Sub = s; }
		}
		public int[] GetTriangles(int submesh) { return (int[])m_Sub[submesh].Clone(); }
		public void SetTriangles(int[] triangles, int submesh) {
			if (submesh >= m_Sub.Length) subMeshCount = submesh + 1;
			var s = (int[][])m_Sub.Clone(); s[submesh] = Copy(triangles); m_Sub = s; RecalculateBounds();
		}

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public void Clear() {
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Uv = new Vector2[0]; m_Uv2 = new Vector2[0];
			m_Colors = new Color[0]; m_Tangents = new Vector4[0]; m_Sub = new[] { new int[0] }; bounds = new Bounds();
		}

		public void RecalculateBounds() {
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = m_Vertices[0], max = min;
			foreach (var v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// Area-weighted face normals summed per vertex, as a smooth-shaded mesh would have.
		public void RecalculateNormals() {
			var n = new Vector3[m_Vertices.Length];
			foreach (var tri in m_Sub)
				for (int i = 0; i + 2 < tri.Length; i += 3) {
					Vector3 a = m_Vertices[tri[i]], f = Vector3.Cross(m_Vertices[tri[i + 1]] - a, m_Vertices[tri[i + 2]] - a);
					n[tri[i]] += f; n[tri[i + 1]] += f; n[tri[i + 2]] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}

		public void MarkDynamic() { }

		internal Mesh Duplicate() {
			var m = new Mesh { name = name, bounds = bounds, m_Vertices = m_Vertices, m_Normals = m_Normals, m_Uv = m_Uv,
				m_Uv2 = m_Uv2, m_Colors = m_Colors, m_Tangents = m_Tangents, m_Sub = m_Sub };
			return m; // arrays are never written in place, so sharing them is safe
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
