using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play's score, shown on its Text.
/// </summary>
public class ScoreManager : SingletonMonoBehaviour<ScoreManager> {

	[SerializeField]
	private Text m_ScoreText = null;

	private int m_Score;
	public int score {
		get {
			return m_Score;
		}
		private set {
			// Never below zero: a cut that takes score away stops at 0.
			m_Score = Mathf.Max(0, value);
			if (m_ScoreText != null) {
				m_ScoreText.text = m_Score.ToString();
			}
		}
	}

	void Awake() {
		score = 0;
	}

	public void AddScore(int _score) {
		// Saturates instead of wrapping past int.MaxValue on very long combos.
		score = (int)System.Math.Min((long)score + _score, int.MaxValue);
	}

	public void SubScore(int _score) {
		score -= _score;
	}
}
