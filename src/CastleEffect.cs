using UnityEngine;

/// <summary>
/// The castle's looks: darkened when the boss wakes, on fire when it is defeated.
/// </summary>
public class CastleEffect : MonoBehaviour {

	[SerializeField]
	private GameObject m_FireObject = null;

	[SerializeField]
	private GameObject m_DarkObject = null;

	public void CastleFire() {
		m_DarkObject.SetActive(false);
		m_FireObject.SetActive(true);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Fire");
	}

	public void CastleDark() {
		m_DarkObject.SetActive(true);
	}
}
