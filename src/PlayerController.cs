using UnityEngine;

/// <summary>
/// In play the player runs forward at a set speed; in the title (drag mode) the camera this sits on
/// is dragged along z instead.
/// </summary>
public class PlayerController : MonoBehaviour {

	[SerializeField]
	private SectionController m_SectionController = null;

	[SerializeField]
	private float m_Speed = 8f;
	public float speed {
		get {
			return m_Speed;
		}
		set {
			m_Speed = value;
		}
	}

	[SerializeField]
	private bool m_DragMode = false;

	// Title drag: world units per screen pixel, and the z range the camera may move in.
	[SerializeField]
	private float m_DragScale = 0.05f;
	[SerializeField]
	private float m_MinZ = 0f;
	[SerializeField]
	private float m_MaxZ = 100f;

	private Vector3 m_LastMouse;

	void Update() {
		if (m_DragMode) {
			Drag();
		} else if (!Pauser.isPause) {
			transform.position += Vector3.forward * m_Speed * Time.deltaTime;
		}
	}

	void Drag() {
		if (Input.GetMouseButtonDown(0)) {
			m_LastMouse = Input.mousePosition;
		} else if (Input.GetMouseButton(0)) {
			// Dragging down brings the far side nearer: the camera moves forward.
			float dy = Input.mousePosition.y - m_LastMouse.y;
			m_LastMouse = Input.mousePosition;
			Vector3 pos = transform.position;
			pos.z = Mathf.Clamp(pos.z - dy * m_DragScale, m_MinZ, m_MaxZ);
			transform.position = pos;
		}
	}

	public void SetPositionZ(float _z) {
		Vector3 pos = transform.position;
		pos.z = _z;
		transform.position = pos;
	}

	public void NextArea() {
		m_SectionController.NextSection();
	}
}
