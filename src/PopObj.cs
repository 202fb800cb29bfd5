/*
 * A floating popup that grows to 1.5 times its prefab scale and drifts upward. Start zeroes the
 * scale and runs ScaleUp. Update raises it 1 unit per second and destroys it above world y 5.
 * SetMaterial applies one material to the three digits and another to the text.
 */
using UnityEngine;
using System.Collections;

public class PopObj : MonoBehaviour {

	public GameObject Number_1;

	public GameObject Number_10;

	public GameObject Number_100;

	[SerializeField]
	private MeshRenderer TextMeshR;

	private const float SIZESPEED = 10f;
	private const float FADESPEED = 2f;

	const float DESPOSY = 5;

	float PopSize;

	void Start() {
		PopSize = transform.localScale.x * 1.5f;
		transform.localScale = Vector3.zero;
		StartCoroutine ("ScaleUp");
	}

	void Update() {
		transform.position += new Vector3 (0, 1, 0) * Time.deltaTime;

		if (transform.position.y > DESPOSY) {
			Destroy (transform.gameObject);
		}
	}

	IEnumerator ScaleUp() {
		// Scale grows by 10 per second on every axis until x reaches PopSize. With a prefab scale
		// of 1 this takes about 0.15 seconds, and the last step may overshoot slightly.
		while (transform.localScale.x < PopSize) {
			transform.localScale += Vector3.one * Time.deltaTime * SIZESPEED;
			yield return 0;
		}
	}

	public void SetMaterial(Material _numm, Material _textm) {
		Number_1.GetComponent<MeshRenderer> ().material = _numm;
		Number_10.GetComponent<MeshRenderer> ().material = _numm;
		Number_100.GetComponent<MeshRenderer> ().material = _numm;
		TextMeshR.material = _textm;
	}

}
