using UnityEngine;

/// <summary>
/// The pause window, shown with the rectangle ad.
/// </summary>
public class PauseWindow : MonoBehaviour {

	public void Show() {
		gameObject.SetActive(true);
		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.TOP, true);
	}

	public void Close() {
		gameObject.SetActive(false);
	}

	public void CloseAd() {
		AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.TOP, false);
	}
}
