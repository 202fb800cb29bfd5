/*
 * Shows a score popup over a world position. ShowScorePopup creates the popup under the parent
 * rect. It converts the world point to screen space with Camera.main, then to the parent's local
 * space using the target camera, and shows the popup at that point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePopupManager : SingletonMonoBehaviour<ScorePopupManager> {

	[SerializeField]
	private RectTransform m_ParentRectTransform = null;

	[SerializeField]
	private Camera m_TargetCamera = null;

	[SerializeField]
	private ScorePopup m_ScorePopup = null;

	public RectTransform parent {
		get {
			return m_ParentRectTransform;
		}
	}

	public Camera camera {
		get {
			return m_TargetCamera;
		}
	}

	private ScorePopup scorePopup {
		get {
			return m_ScorePopup;
		}
	}

	public void ShowScorePopup (Vector3 _pos, int _score) {
		// ポップアップを作る
		ScorePopup popup = scorePopup.Create (_score);
		//　現在のScorePopUpのUI.Imageの親として設定する
		popup.transform.SetParent (parent, false);
		// ポップアップの座標をから位置取得
		Vector3 screenpos = GetScreenPosition (_pos);
		// ポップアップの座標を親の親(UI)で変換して位置取得
		Vector2 screenpoint;
		// For a Screen Space Overlay canvas the camera passed here must be null; for other canvas
		// modes it is the canvas camera.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (parent, screenpos, camera, out screenpoint);
		// ポップアップを表示
		popup.Show (screenpoint);
	}
		
	private Vector3 GetScreenPosition(Vector3 _pos) {
		return Camera.main.WorldToScreenPoint (_pos);
	}
}
