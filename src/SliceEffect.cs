using UnityEngine;

/// <summary>
/// Shows the chosen sword's slash object (a copy of SliceEffectobj, made by Set) at the pointer
/// while it is held, m_Distance in front of the camera; hidden otherwise.
/// </summary>
public class SliceEffect : MonoBehaviour {

	[SerializeField]
	private GameObject m_SliceEffectObj = null;
	public GameObject SliceEffectobj {
		get { return m_SliceEffectObj; }
		set { m_SliceEffectObj = value; }
	}

	[SerializeField]
	private float m_Distance = 5f;

	private GameObject m_Effect;

	public void Set() {
		if (m_Effect != null) {
			Destroy(m_Effect);
		}
		m_Effect = (GameObject)Instantiate(m_SliceEffectObj);
		m_Effect.transform.SetParent(transform, false);
		m_Effect.SetActive(false);
	}

	void Update() {
		if (m_Effect == null || Pauser.isPause) {
			return;
		}
		if (Input.GetMouseButton(0)) {
			Vector3 pointer = Input.mousePosition;
			m_Effect.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(pointer.x, pointer.y, m_Distance));
			m_Effect.SetActive(true);
		} else {
			m_Effect.SetActive(false);
		}
	}
}
