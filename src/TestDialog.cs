using UnityEngine;

/**
 * This is Activity Indicator.
 * It shows rotating circle.
 */
public class TestDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject circle;  // ここにThe Activity Indicator Objectをアタッチ

	void Start()
	{
		// The indicator starts hidden until Show is called.
		Hide();
	}

	void Update()
	{
		// 円を回転
		circle.transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
	}

	/**
	 * This shows The Activity Indicator.
	 *
	 * @return None
	 */
	public void Show()
	{
		circle.SetActive(true);
	}

	/**
	 * This hide The Activity Indicator.
	 *
	 * @return None
	 */
	public void Hide()
	{
		circle.SetActive(false);
	}
}
