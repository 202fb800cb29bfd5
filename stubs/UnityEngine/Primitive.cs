// Stand-in for the Unity engine: GameObject.CreatePrimitive (box/quad meshes with collider and renderer).
namespace UnityEngine {
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public partial class GameObject {
		// Cube, and a box of the same extent for Sphere/Capsule/Cylinder; Plane is 10x10 facing +y, Quad 1x1 facing -z.
		// Each call makes its own mesh and default material.
		public static GameObject CreatePrimitive(PrimitiveType type) {
			var go = new GameObject(type.ToString());
			var six = new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
			Mesh mesh;
			switch (type) {
				case PrimitiveType.Plane: mesh = Box(new Vector3(10f, 0f, 10f), Vector3.up); break;
				case PrimitiveType.Quad: mesh = Box(new Vector3(1f, 1f, 0f), Vector3.back); break;
				case PrimitiveType.Capsule: case PrimitiveType.Cylinder: mesh = Box(new Vector3(1f, 2f, 1f), six); break;
				default: mesh = Box(Vector3.one, six); break;
			}
			mesh.name = type.ToString();
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			switch (type) {
				case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
				case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Capsule: case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
				default: go.AddComponent<MeshCollider>(); break;
			}
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
			return go;
		}

		// One 4-vertex face per normal, clockwise seen from outside (Unity's front faces).
		static Mesh Box(Vector3 size, params Vector3[] normals) {
			int n = normals.Length;
			var v = new Vector3[n * 4]; var nr = new Vector3[n * 4]; var uv = new Vector2[n * 4]; var t = new int[n * 6];
			for (int f = 0; f < n; f++) {
				Vector3 no = normals[f], u = no.y != 0f ? Vector3.forward : Vector3.up, w = Vector3.Cross(u, no), c = no * 0.5f;
				for (int k = 0; k < 4; k++) {
					float a = k < 2 ? -0.5f : 0.5f, b = k == 1 || k == 2 ? 0.5f : -0.5f;
					v[f * 4 + k] = Vector3.Scale(c + u * a + w * b, size);
					nr[f * 4 + k] = no;
					uv[f * 4 + k] = new Vector2(a + 0.5f, b + 0.5f);
				}
				int i = f * 4;
				t[f * 6] = i; t[f * 6 + 1] = i + 1; t[f * 6 + 2] = i + 2; t[f * 6 + 3] = i; t[f * 6 + 4] = i + 2; t[f * 6 + 5] = i + 3;
			}
			var m = new Mesh { vertices = v, normals = nr, uv = uv };
			m.triangles = t;
			return m;
		}
	}
}
