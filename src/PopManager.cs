using UnityEngine;

/// <summary>
/// Shows the "miss" popup where an object went by uncut.
/// </summary>
public class PopManager : SingletonMonoBehaviour<PopManager> {

	[SerializeField]
	private PopObj m_MissPopObj = null;

	[SerializeField]
	private Material m_NumberMaterial = null;

	[SerializeField]
	private Material m_MissMaterial = null;

	public void MissPopUp(Vector3 _pos) {
		PopObj pop = (PopObj)Instantiate(m_MissPopObj, _pos, Quaternion.identity);
		if (m_NumberMaterial != null && m_MissMaterial != null) {
			pop.SetMaterial(m_NumberMaterial, m_MissMaterial);
		}
	}
}
