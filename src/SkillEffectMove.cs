/*
 * Slides the object's local x to 0 over about one real second.
 */
using UnityEngine;
using System.Collections;

public class SkillEffectMove : MonoBehaviour {

	public void Move() {
		StartCoroutine ("SkillPaMove");
	}

	IEnumerator SkillPaMove() {
		float time = 0;
		float Speed = 1;
		// Dividing by timeScale cancels its effect on deltaTime: at timeScale 0.5, Speed is 2.
		// With timeScale 0, Speed stays 1 but deltaTime is 0, so the slide makes no progress.
		if (Time.timeScale != 0) {
			Speed = 1 / Time.timeScale;
		}
		while (time < 1) {
			time += Time.deltaTime * Speed;

			Vector3 pos = transform.localPosition;
			float startposx = pos.x;

			// Lerping from the current x each frame makes the motion ease out instead of moving at
			// a constant speed.
			float lerp = Mathf.Lerp (startposx, 0, time);

			transform.localPosition = new Vector3(lerp, transform.localPosition.y, transform.localPosition.z);

			yield return 0;
		}
	}
}
