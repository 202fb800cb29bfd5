/*
 * A UI score popup built from digit images. Create clones this prefab, and SetScore splits the
 * score into digits with MathfExtension. Each digit is popped from the stack, its UI image is
 * fetched from NumberGlaphicsData, and the image is parented here. Show places the clone,
 * activates it and tweens it 50 units up in half a second with a bouncing ease. The state moves
 * from Show to Stop when the tween ends.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using uTools;

public class ScorePopup : MonoBehaviour {
	#region Static,Const変数
	private static readonly Vector3 PopMovement = new Vector3 (0, 50, 0);
	#endregion

	public enum MovementState {
		Stop,
		Show,
		Move,
	}

	[SerializeField]
	private NumberGlaphicsData m_NumberData = null;

	private NumberGlaphicsData numberData {
		get {
			return m_NumberData;
		}
	}

	/// <summary>
	/// 現在の初期位置
	/// </summary>
	private Vector3 popMoveMent {
		// The position 50 units above the current local position.
		get {
			return transform.localPosition + PopMovement;
		}
	}

	private Vector3 targetPosition {
		get;
		set;
	}

	private MovementState movementState {
		get;
		set;
	}

	public ScorePopup Create (int _score) {
		// インスタンスを作成
		ScorePopup clone = this.Instantiate (this);
		// スコアをセットする
		clone.SetScore (_score);

		// インスタンス返す
		return clone;
	}

	public void SetScore(int _score) {
		Debug.Log (_score);
		// スコアから桁数を取る
		Stack<int> num_stack = MathfExtension.NumbersConvertToNumberStack (_score);
		// 数字を取得して、アタッチする
		while (num_stack.Count > 0) {
			Debug.Log ("桁数 = " + num_stack.Count);

			RectTransform uinum = numberData.GetUINumber (num_stack.Pop ()).rectTransform;
			uinum.SetParent (transform);
			Debug.Log (uinum.name);
		}
	}

	public void SetTargetPosition(Vector3 _targetPosition) {
		targetPosition = _targetPosition;
	}

	public void Show(Vector3 _showPosition) {
		movementState = MovementState.Show;
		transform.localPosition = _showPosition;

		gameObject.SetActive (true);

		uTweenPosition tween = uTweenPosition.Begin(gameObject, transform.localPosition, transform.localPosition + PopMovement, 0.5f);
		tween.style = LoopStyle.Once;
		tween.method = EaseType.easeInOutBounce;
		tween.onFinished.AddListener (() => {
			movementState = MovementState.Stop;
		});
	}

	void PositionUpdate() {
		if (movementState == MovementState.Show) {
			return;
		}
	}
}
