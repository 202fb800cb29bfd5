/*
 * Thread piece that reattaches after each slice based on its first child. When the child is
 * inactive, the piece is frozen and detached from its parent. Otherwise the parent's FixedJoint
 * connects to this rigidbody. Constraints are cleared before every slice.
 */
using UnityEngine;

public class SpiderLine : SliceableObject {

	protected override void OnAfterSlice (Vector3 _pos)
	{
		GameObject join = transform.GetChild (0).gameObject;
		if (!join.activeSelf) {
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			transform.parent = null;
		} else {
			// This branch needs a parent that has a FixedJoint.
			GameObject parent = transform.parent.gameObject;
			parent.GetComponent<FixedJoint> ().connectedBody = rigidbody;
		}
		base.OnAfterSlice (_pos);
	}
	
	
	/// <summary>
	/// 切った後の処理
	/// </summary>
	protected override void OnBeforeSlice( int  _sliceCount, Vector3[] _points )
	{

		rigidbody.constraints = RigidbodyConstraints.None;
		
		base.OnBeforeSlice( _sliceCount, _points );	
	}

}
