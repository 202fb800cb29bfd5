/*
 * Accumulates running time each frame and writes it to the _ScrollTime float of every listed
 * material.
 */
using UnityEngine;

public class ShederTime : MonoBehaviour {

	[SerializeField]
	private Material[] ShaderMaterial;

	private float STime=0;
	void Update () {
		STime += Time.deltaTime;
		foreach (Material _material in ShaderMaterial)
		{
			_material.SetFloat("_ScrollTime", STime);
		}
	}
}
