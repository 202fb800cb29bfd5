/*
 * Draws a translucent cube over the collider's bounds as an editor gizmo while the debug flag is
 * on. OnValidate refreshes the cached collider when that flag changes, and Start switches the flag
 * off and removes this component when there is no collider.
 */
using UnityEngine;

/// <summary>
/// 表示ブロック
/// </summary>
public class DrawBounds : MonoBehaviour {

	[SerializeField]
	private bool m_Debug;

	private Collider collider { get; set; }

	private bool debug {
		get {
			return m_Debug;
		}

		set {
			m_Debug = value;
		}
	}

	private void Start(){
		// デバッグモードを無効にする
		m_Debug = false;
		// 当たり判定の取得
		collider = GetComponent<Collider>();
		if(collider == null ){
			Destroy( this );
		}
	}

	private void OnValidate(){
		if (debug) {
			collider = GetComponent<Collider>();
		} else {
			collider = null;
		}

	}

	private void OnDrawGizmos(){
		if (collider == null || !debug) {
			return;
		}
			
		Gizmos.color = new Color(0f , 0.5f , 0.5f ,0.5f);
		Bounds bounds = collider.bounds;
		Gizmos.DrawCube(bounds.center , bounds.size);
	}
}
