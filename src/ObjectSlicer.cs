using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swipe cutting: while the pointer is held, each checked-in target whose screen position lies
/// near this frame's stretch of the swipe is cut through its centre by the plane that holds the
/// view direction and the swipe. At most MaxSlashTime cuts a swipe, each object once a swipe.
/// </summary>
public class ObjectSlicer : MonoBehaviour {

	/// <summary>
	/// How near (screen pixels) to the swipe a target's centre must be, at least.
	/// </summary>
	[SerializeField]
	private float m_HitDistance = 60f;

	/// <summary>
	/// A frame's pointer move shorter than this (pixels) is not a swipe (a tap never cuts).
	/// </summary>
	[SerializeField]
	private float m_MinMove = 2f;

	[SerializeField]
	private int m_MaxSlashTime = 6;
	public int MaxSlashTime {
		get { return m_MaxSlashTime; }
		set { m_MaxSlashTime = value; }
	}

	private bool m_Swiping;
	private Vector3 m_LastPosition;
	private int m_SlashCount;
	private readonly HashSet<GameObject> m_Sliced = new HashSet<GameObject>();

	public void Init() {
		ButtonDown();
	}

	/// <summary>
	/// Cancels the swipe in progress (a tap on a button such as pause).
	/// </summary>
	public void ButtonDown() {
		m_Swiping = false;
		m_Sliced.Clear();
	}

	void Update() {
		if (Pauser.isPause) {
			return;
		}
		Vector3 position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			m_Swiping = true;
			m_SlashCount = 0;
			m_Sliced.Clear();
		} else if (m_Swiping && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))) {
			if ((position - m_LastPosition).magnitude >= m_MinMove) {
				SliceAlong(m_LastPosition, position);
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			m_Swiping = false;
		}
		m_LastPosition = position;
	}

	void SliceAlong(Vector3 _from, Vector3 _to) {
		Camera camera = Camera.main;
		foreach (TSD4Target target in new List<TSD4Target>(TSD4Target.targets)) {
			if (m_SlashCount >= m_MaxSlashTime) {
				return;
			}
			if (target == null || m_Sliced.Contains(target.gameObject)) {
				continue;
			}
			CustomSliceable sliceable = target.GetComponent<CustomSliceable>();
			if (sliceable == null || !sliceable.enabled) {
				continue;
			}
			Vector3 center = target.GetCenterPosition();
			Vector3 screen = camera.WorldToScreenPoint(center);
			if (screen.z <= 0f || DistanceToSegment(screen, _from, _to) > HitRadius(camera, target, center, screen)) {
				continue;
			}
			Vector3 from = camera.ScreenToWorldPoint(new Vector3(_from.x, _from.y, screen.z));
			Vector3 to = camera.ScreenToWorldPoint(new Vector3(_to.x, _to.y, screen.z));
			Vector3 view = camera.ScreenPointToRay(screen).direction;
			Vector3 normal = Vector3.Cross(view, to - from).normalized;
			if (normal == Vector3.zero) {
				continue;
			}
			GameObject[] pieces = sliceable.Slice(center, normal);
			if (pieces == null) {
				continue;
			}
			m_SlashCount++;
			foreach (GameObject piece in pieces) {
				m_Sliced.Add(piece);
			}
		}
	}

	// The larger of m_HitDistance and the target's size on screen (half its bounds' extent).
	float HitRadius(Camera _camera, TSD4Target _target, Vector3 _center, Vector3 _screen) {
		float extent = _target.renderer.bounds.extents.magnitude * 0.5f;
		Vector3 side = _camera.WorldToScreenPoint(_center + _camera.transform.right * extent);
		return Mathf.Max(m_HitDistance, new Vector2(side.x - _screen.x, side.y - _screen.y).magnitude);
	}

	static float DistanceToSegment(Vector3 _point, Vector3 _a, Vector3 _b) {
		Vector2 p = new Vector2(_point.x, _point.y), a = new Vector2(_a.x, _a.y), b = new Vector2(_b.x, _b.y);
		Vector2 ab = b - a;
		float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
		return (p - (a + ab * t)).magnitude;
	}
}
