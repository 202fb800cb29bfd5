/*
 * MonoBehaviour that, when destroyed, hands its mesh to a stored callback and then clears the
 * reference.
 */
using UnityEngine;
using System;

public class TSCallbackOnDestroy : MonoBehaviour {

	public Mesh mesh;
	public Action<Mesh> callWithMeshOnDestroy;
	
	void OnDestroy() {
		callWithMeshOnDestroy( mesh );
		mesh = null;
	}
	
}
