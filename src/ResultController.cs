using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result window: score counted up, points earned, new-record mark, and the buttons that fit
/// the way the play ended.
/// </summary>
public class ResultController : MonoBehaviour {

	[SerializeField]
	private ResultCountUp m_ScoreCountUp = null;

	// The saved points after this play's are added.
	[SerializeField]
	private Text m_PointText = null;

	// Template (inactive) of the "+N" popup of the points earned.
	[SerializeField]
	private NewScorePopUp m_PointPopUp = null;

	[SerializeField]
	private GameObject m_NewRecordMark = null;

	[SerializeField]
	private GameObject m_NextButton = null;

	[SerializeField]
	private GameObject m_ContinueButton = null;

	public void Show(PlayResult _result) {
		gameObject.SetActive(true);
		m_ScoreCountUp.SetCount(_result.score, 1f, 0.3f);
		m_PointText.text = SaveLoad.GetPlayerData().havePoints.ToString();
		if (m_PointPopUp != null) {
			NewScorePopUp popup = (NewScorePopUp)Instantiate(m_PointPopUp);
			popup.transform.SetParent(m_PointPopUp.transform.parent, false);
			popup.Show(0, _result.point, 1f, 0.3f);
		}
		m_NewRecordMark.SetActive(_result.HiScoreFlag);

		Scene_Main main = Scene_Main.Instance;
		bool goal = _result.resultType == PlayResult.ResultType.Goal;
		m_NextButton.SetActive(goal && main.gameMode == Scene_Main.GameMode.Challenge && main.sectionController.GetNowArea < 6);
		m_ContinueButton.SetActive(!goal && !_result.watchedAdMovie);

		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.TOP, true);
	}

	public void Close() {
		CloseAd();
		gameObject.SetActive(false);
	}

	public void CloseAd() {
		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.TOP, false);
	}
}
