using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge panel of the title: either the challenge buttons (new game, continue) or the
/// area buttons are shown.
/// </summary>
public class ChallengeButtonsContoroller : MonoBehaviour
{
	[SerializeField]
	private GameObject m_ChallengeButtons;

	[SerializeField]
	private GameObject m_AreaView;

	/// <summary>
	/// Shows the saved Endless best score, if set.
	/// </summary>
	[SerializeField]
	private Text m_EndlessBestText;

	void Start()
	{
		if (m_EndlessBestText != null)
		{
			m_EndlessBestText.text = SaveLoad.GetPlayerData().EndlessBestScore.ToString();
		}
	}

	public void Show()
	{
		m_AreaView.SetActive(false);
		m_ChallengeButtons.SetActive(true);
	}

	public void ShowAreaView()
	{
		m_ChallengeButtons.SetActive(false);
		m_AreaView.SetActive(true);
	}
}
