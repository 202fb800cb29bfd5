using UnityEngine;

/// <summary>
/// Destroys its object once its lifetime has passed while enabled.
/// </summary>
public class EffectDestroy : MonoBehaviour {

	[SerializeField]
	private float m_LifeTime = 2f;

	private float m_Elapsed;

	void Update() {
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= m_LifeTime) {
			Destroy(gameObject);
		}
	}
}
