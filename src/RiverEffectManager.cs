using UnityEngine;

/// <summary>
/// The splash on the river.
/// </summary>
public class RiverEffectManager : SingletonMonoBehaviour<RiverEffectManager> {

	[SerializeField]
	private GameObject m_Effect = null;

	public void EffectIns(Vector3 _pos) {
		Instantiate(m_Effect, _pos, Quaternion.identity);
	}
}
