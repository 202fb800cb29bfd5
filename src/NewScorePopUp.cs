/*
 * A UI popup that slides in, counts a number up, then fades out and destroys itself. Show builds a
 * CountUp and starts a 0.2 second slide of the anchored x to 0. When the slide finishes the count
 * starts. When the count finishes, a fade begins, the GameObject is destroyed at the fade's end
 * and the caller's callback is run. Update writes the current count to the text every frame.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using uTools;

public class NewScorePopUp : MonoBehaviour {
	public const string DefaultText = "0";
	/// <summary>
	/// Positive numbers get a plus sign, negative numbers a minus, and zero prints as 0: a count of
	/// 12.6 rounds to 13 and shows +13.
	/// </summary>
	private const string ToStringFormat = "+#;-#;##0";

	[SerializeField]
	private Text m_ScoreView = null;

	private bool initialized {
		get;
		set;
	}
	private string scoreViewText {
		get {
			return m_ScoreView.text;
		}
		set {
			m_ScoreView.text = value;
		}
	}

	private CountUp m_CountUp;
	private CountUp countUp {
		get {
			return m_CountUp;
		}
		set {
			m_CountUp = value;
		}
	}

	private uTweenPosition m_PositionTween;
	public uTweenPosition positionTween {
		get {
			if (m_PositionTween == null) {
				m_PositionTween = GetComponent<uTweenPosition> ();
			}
			return m_PositionTween;
		}
		private set {
			m_PositionTween = value;
		}
	}

	private uTweenAlpha m_AlphaTween;
	public uTweenAlpha alphaTween {
		get {
			if (m_AlphaTween == null) {
				m_AlphaTween = GetComponent<uTweenAlpha> ();
			}
			return m_AlphaTween;
		}
		private set {
			m_AlphaTween = value;
		}
	}

	private RectTransform rectTransform {
		get {
			return transform as RectTransform;
		}
	}

	#region MonoBehaviour
	void OnEnable () {
		scoreViewText = DefaultText;
	}

	void Update () {
		float count = countUp.Count ();
		scoreViewText = Mathf.RoundToInt(count).ToString (ToStringFormat);
	}
	#endregion

	public void Show (float from, float to, float duration = 1f, float delay = 0f, UnityAction _callback = null) {
		countUp = new CountUp (from, to, duration, delay, false);

		Vector3 from_position = rectTransform.anchoredPosition3D;
		Vector3 to_position = rectTransform.anchoredPosition3D;
		to_position.x = 0f; 

		positionTween = uTweenPosition.Begin (gameObject, from_position, to_position, 0.2f);
		positionTween.AddOnFinished (() => {
			countUp.StartCount ();
		});

		countUp.AddOnFinishedAction (() => {
			alphaTween = uTweenAlpha.Begin (gameObject, 1, 0, 0.5f, 1);
			alphaTween.includeChildren = true;
			alphaTween.AddOnFinished(() => {
				Destroy (gameObject);				
			});
			if (_callback != null) {
				_callback ();
			}
		});

		// Activation comes last, so countUp is already set when Update first runs.
		gameObject.SetActive(true);
	}
}
