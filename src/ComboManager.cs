using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the cuts in a row and the objects let through uncut.
/// </summary>
public class ComboManager : SingletonMonoBehaviour<ComboManager> {

	[SerializeField]
	private Text m_ComboText = null;

	private int m_Combo;
	public int combo {
		get {
			return m_Combo;
		}
		private set {
			m_Combo = value;
			if (m_ComboText != null) {
				m_ComboText.text = m_Combo.ToString();
			}
		}
	}

	private int m_IgnoreCount;
	public int ignoreCount {
		get {
			return m_IgnoreCount;
		}
	}

	void Awake() {
		combo = 0;
	}

	public void AddCombo() {
		combo++;
	}

	public void ResetCombo() {
		combo = 0;
	}

	public void IgnoreObject() {
		m_IgnoreCount++;
	}
}
