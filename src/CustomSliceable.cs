/*
 * Implements ISliceable by splitting the mesh along a world plane taken into local space. Each
 * triangle goes whole to one side, or is clipped into both sides, with shared cut vertices. The
 * object keeps the front mesh and an Instantiate copy takes the back. Children are shared out by
 * side, the slice count is raised, and handlers get both pieces. Each piece's mesh is tied to a
 * TSCallbackOnDestroy that destroys it with the piece.
 */
using System.Collections.Generic;
using UnityEngine;
using DranoRia.MuffinSlicer;

/// <summary>
/// Cuts its object's mesh in two along a plane: this object keeps the front half (the side the
/// normal points to), an Instantiate copy gets the back half. With m_KeepWhole the object stays
/// whole and the cut is only counted (the boss).
/// </summary>
public class CustomSliceable : MonoBehaviour, ISliceable {

	[SerializeField]
	private bool m_KeepWhole = false;

	/// <summary>
	/// Serialized, so the Instantiate copy starts with the raised count.
	/// </summary>
	[SerializeField]
	private int m_SliceCount = 0;
	public int sliceCount {
		get { return m_SliceCount; }
	}

	/// <summary>
	/// Vertex data for one half. `indices` maps a source vertex index, or an edge key, to its index
	/// here, so shared vertices are added once.
	/// </summary>
	class Piece {
		public List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
		public List<Vector2> uvs = new List<Vector2>();
		public List<int> triangles = new List<int>();
		public Dictionary<long, int> indices = new Dictionary<long, int>();
	}

	public GameObject[] Slice(Vector3 positionInWorldSpace, Vector3 normalInWorldSpace) {
		if (!enabled) {
			return null;
		}
		SliceableObject sliceable = GetComponent<SliceableObject>();

		if (m_KeepWhole) {
			// The cut is counted first, so the handler reads 10 on the 10th cut.
			m_SliceCount++;
			if (sliceable != null) {
				sliceable.BeforeSlice(m_SliceCount - 1, new Vector3[] { positionInWorldSpace });
			}
			return new GameObject[] { gameObject };
		}

		MeshFilter filter = GetComponent<MeshFilter>();
		Mesh source = filter.sharedMesh;
		Vector3 localPoint, localNormal;
		ToLocalPlane(positionInWorldSpace, normalInWorldSpace, out localPoint, out localNormal);

		Piece front = new Piece(), back = new Piece();
		List<Vector3> cutPoints = new List<Vector3>();
		SplitMesh(source, localPoint, localNormal, front, back, cutPoints);
		// A plane that misses the mesh leaves one side empty. Nothing then changes: no copy is
		// made, the count is not raised, and null is returned.
		if (front.triangles.Count == 0 || back.triangles.Count == 0) {
			return null;
		}

		// The world cut points on edges. If the plane crosses no edge, the one-element array holds
		// the given position instead.
		Vector3[] points = new Vector3[cutPoints.Count > 0 ? cutPoints.Count : 1];
		points[0] = positionInWorldSpace;
		for (int i = 0; i < cutPoints.Count; i++) {
			points[i] = transform.TransformPoint(cutPoints[i]);
		}

		// Which piece each child belongs to, decided before anything moves.
		bool[] childInFront = new bool[transform.childCount];
		for (int i = 0; i < childInFront.Length; i++) {
			// A child exactly on the plane counts as front.
			childInFront[i] = Vector3.Dot(normalInWorldSpace, transform.GetChild(i).position - positionInWorldSpace) >= 0f;
		}

		if (sliceable != null) {
			sliceable.BeforeSlice(m_SliceCount, points);
		}
		// Raised before the copy is made, so the copy's Awake already sees a cut piece.
		m_SliceCount++;

		// Read before SetPiece replaces the callback's mesh, so the previous cut's half mesh can
		// be destroyed afterwards.
		TSCallbackOnDestroy oldCallback = GetComponent<TSCallbackOnDestroy>();
		Mesh oldMesh = oldCallback != null ? oldCallback.mesh : null;

		GameObject other = (GameObject)Instantiate(gameObject);
		// Instantiate adds "(Clone)" to the name; the copy keeps the plain name.
		other.name = name;
		other.transform.SetParent(transform.parent, false);
		other.transform.localPosition = transform.localPosition;
		other.transform.localRotation = transform.localRotation;
		other.transform.localScale = transform.localScale;

		SetPiece(gameObject, ToMesh(front, source.name));
		SetPiece(other, ToMesh(back, source.name));
		// Each child stays visible only on the piece on its side: front children are hidden on the
		// copy, back ones on this object.
		for (int i = 0; i < childInFront.Length; i++) {
			if (childInFront[i]) {
				other.transform.GetChild(i).gameObject.SetActive(false);
			} else {
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		if (oldMesh != null) {
			Destroy(oldMesh);
		}

		GameObject[] results = new GameObject[] { gameObject, other };
		SliceableObject otherSliceable = other.GetComponent<SliceableObject>();
		if (sliceable != null) {
			sliceable.AfterSlice(positionInWorldSpace);
		}
		if (otherSliceable != null) {
			otherSliceable.AfterSlice(positionInWorldSpace);
		}
		// Handlers receive [front piece, back piece].
		foreach (AbstractSliceHandler handler in GetComponents<AbstractSliceHandler>()) {
			handler.handleSlice(results);
		}
		return results;
	}

	// The plane in this object's local space, correct under non-uniform scale too.
	void ToLocalPlane(Vector3 _point, Vector3 _normal, out Vector3 _localPoint, out Vector3 _localNormal) {
		// Uses up as the helper axis unless the normal is nearly vertical (|y| ≥ 0.9), then right,
		// so the cross product never collapses.
		Vector3 tangent = Vector3.Cross(_normal, Mathf.Abs(_normal.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
		Vector3 bitangent = Vector3.Cross(_normal, tangent);
		_localPoint = transform.InverseTransformPoint(_point);
		Vector3 a = transform.InverseTransformPoint(_point + tangent) - _localPoint;
		Vector3 b = transform.InverseTransformPoint(_point + bitangent) - _localPoint;
		// Directions within the plane stay within it under any affine transform, so their cross
		// product is the true local normal even under non-uniform scale.
		_localNormal = Vector3.Cross(a, b).normalized;
		// Mirrored scale can flip the cross product; the normal is turned back to the world
		// normal's side.
		if (Vector3.Dot(_localNormal, transform.InverseTransformPoint(_point + _normal) - _localPoint) < 0f) {
			_localNormal = -_localNormal;
		}
	}

	/// <summary>
	/// Zero counts as both sides, so a triangle lying in the plane is front; distances (1, 0, -1)
	/// give SPLIT.
	/// </summary>
	static PlaneTriResult Classify(float _a, float _b, float _c) {
		if (_a >= 0f && _b >= 0f && _c >= 0f) return PlaneTriResult.PTR_FRONT;
		if (_a <= 0f && _b <= 0f && _c <= 0f) return PlaneTriResult.PTR_BACK;
		return PlaneTriResult.PTR_SPLIT;
	}

	static void SplitMesh(Mesh _mesh, Vector3 _point, Vector3 _normal, Piece _front, Piece _back, List<Vector3> _cutPoints) {
		Vector3[] vertices = _mesh.vertices;
		Vector3[] normals = _mesh.normals;
		Vector2[] uvs = _mesh.uv;
		int[] triangles = _mesh.triangles;
		float[] distance = new float[vertices.Length];
		for (int i = 0; i < vertices.Length; i++) {
			distance[i] = Vector3.Dot(_normal, vertices[i] - _point);
		}
		Dictionary<long, Vector3> cuts = new Dictionary<long, Vector3>();

		int[] tri = new int[3];
		// The t + 2 bound skips a trailing incomplete index triple.
		for (int t = 0; t + 2 < triangles.Length; t += 3) {
			tri[0] = triangles[t]; tri[1] = triangles[t + 1]; tri[2] = triangles[t + 2];
			switch (Classify(distance[tri[0]], distance[tri[1]], distance[tri[2]])) {
			case PlaneTriResult.PTR_FRONT:
				for (int k = 0; k < 3; k++) _front.triangles.Add(AddVertex(_front, tri[k], tri[k], 0f, vertices, normals, uvs));
				break;
			case PlaneTriResult.PTR_BACK:
				for (int k = 0; k < 3; k++) _back.triangles.Add(AddVertex(_back, tri[k], tri[k], 0f, vertices, normals, uvs));
				break;
			default:
				// A split triangle is clipped once per side; both calls share `cuts`.
				Clip(_front, 1f, tri, distance, vertices, normals, uvs, cuts);
				Clip(_back, -1f, tri, distance, vertices, normals, uvs, cuts);
				break;
			}
		}
		_cutPoints.AddRange(cuts.Values);
	}

	// Keeps the part of a split triangle on one side (_sign) as a fan of 1 or 2 triangles.
	static void Clip(Piece _piece, float _sign, int[] _tri, float[] _distance, Vector3[] _vertices, Vector3[] _normals, Vector2[] _uvs, Dictionary<long, Vector3> _cuts) {
		// At most 4 vertices: the kept corners plus up to two cut points give a fan of 1 or 2
		// triangles.
		int[] polygon = new int[4];
		int count = 0;
		for (int k = 0; k < 3; k++) {
			int a = _tri[k], b = _tri[(k + 1) % 3];
			float da = _sign * _distance[a], db = _sign * _distance[b];
			// A vertex on the plane (0) is kept by both sides.
			if (da >= 0f) {
				polygon[count++] = AddVertex(_piece, a, a, 0f, _vertices, _normals, _uvs);
			}
			// Strict signs: an edge that only touches the plane at one end gets no new vertex,
			// since that end is already kept.
			if ((da > 0f && db < 0f) || (da < 0f && db > 0f)) {
				// Interpolated from the lower index, so both pieces get the same point on an edge.
				int lo = Mathf.Min(a, b), hi = Mathf.Max(a, b);
				// With d[lo] = 2 and d[hi] = -1, t = 2/3, the point two thirds from lo toward hi.
				float t = _distance[lo] / (_distance[lo] - _distance[hi]);
				int index = AddVertex(_piece, lo, hi, t, _vertices, _normals, _uvs);
				polygon[count++] = index;
				_cuts[EdgeKey(lo, hi)] = _piece.vertices[index];
			}
		}
		// The polygon walks the edges in triangle order, so the fan keeps the source winding.
		for (int k = 1; k + 1 < count; k++) {
			_piece.triangles.Add(polygon[0]);
			_piece.triangles.Add(polygon[k]);
			_piece.triangles.Add(polygon[k + 1]);
		}
	}

	/// <summary>
	/// Packs both indices and negates, so every edge key is ≤ -1 and never meets a plain vertex key
	/// (≥ 0). For example, (0, 1) gives -2.
	/// </summary>
	static long EdgeKey(int _a, int _b) {
		return -(((long)_a << 32) | (uint)_b) - 1;
	}

	// Adds (once) the vertex between _a and _b at _t (the original vertex _a when _a == _b).
	static int AddVertex(Piece _piece, int _a, int _b, float _t, Vector3[] _vertices, Vector3[] _normals, Vector2[] _uvs) {
		long key = _a == _b ? _a : EdgeKey(_a, _b);
		int index;
		if (_piece.indices.TryGetValue(key, out index)) {
			return index;
		}
		index = _piece.vertices.Count;
		_piece.indices[key] = index;
		_piece.vertices.Add(Vector3.Lerp(_vertices[_a], _vertices[_b], _t));
		// Normals and UVs are copied only when the source has one per vertex; otherwise those
		// lists stay empty.
		if (_normals.Length == _vertices.Length) {
			_piece.normals.Add(Vector3.Lerp(_normals[_a], _normals[_b], _t).normalized);
		}
		if (_uvs.Length == _vertices.Length) {
			_piece.uvs.Add(Vector2.Lerp(_uvs[_a], _uvs[_b], _t));
		}
		return index;
	}

	static Mesh ToMesh(Piece _piece, string _name) {
		Mesh mesh = new Mesh();
		mesh.name = _name;
		mesh.vertices = _piece.vertices.ToArray();
		mesh.normals = _piece.normals.ToArray();
		mesh.uv = _piece.uvs.ToArray();
		mesh.triangles = _piece.triangles.ToArray();
		mesh.RecalculateBounds();
		return mesh;
	}

	// Gives a piece its half mesh (freed with the piece) and fits its box collider to it.
	static void SetPiece(GameObject _piece, Mesh _mesh) {
		_piece.GetComponent<MeshFilter>().mesh = _mesh;
		// Fits the box to the half's local bounds, so the collider matches what remains.
		BoxCollider box = _piece.GetComponent<BoxCollider>();
		if (box != null) {
			box.center = _mesh.bounds.center;
			box.size = _mesh.bounds.size;
		}
		// Reuses the callback copied by Instantiate or added by an earlier cut.
		TSCallbackOnDestroy callback = _piece.GetComponent<TSCallbackOnDestroy>();
		if (callback == null) {
			callback = _piece.AddComponent<TSCallbackOnDestroy>();
		}
		callback.mesh = _mesh;
		callback.callWithMeshOnDestroy = FreeMesh;
	}

	static void FreeMesh(Mesh _mesh) {
		if (_mesh != null) {
			Destroy(_mesh);
		}
	}
}
