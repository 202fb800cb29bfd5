using UnityEngine;

/// <summary>
/// The player's cutting range: the trigger box in front (with a CheckCollider that checks
/// targets in; the box behind checks them out). Init makes the front box as deep as the sword
/// reaches, starting at the box's own origin and going forward.
/// </summary>
public class CutRange : MonoBehaviour {

	[SerializeField]
	private BoxCollider m_FrontRange = null;

	/// <summary>
	/// Depth (z) of the front box for each sword number.
	/// </summary>
	[SerializeField]
	private float[] m_Depth = new float[] { 8f, 9f, 10f, 11f, 12f };

	private int m_SelectSwordNo;
	public int SelectSwordNo {
		get { return m_SelectSwordNo; }
		set { m_SelectSwordNo = value; }
	}

	public void Init() {
		float depth = m_Depth[Mathf.Clamp(m_SelectSwordNo, 0, m_Depth.Length - 1)];
		Vector3 size = m_FrontRange.size;
		Vector3 center = m_FrontRange.center;
		size.z = depth;
		center.z = depth * 0.5f;
		m_FrontRange.size = size;
		m_FrontRange.center = center;
	}
}
