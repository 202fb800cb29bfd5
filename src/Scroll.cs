/*
 * Scroll target worth 17 points and 2.0 time. Gravity turns on just before each slice so the
 * pieces drop. The Scroll effect plays at the slice center before the base center handler runs.
 */
using UnityEngine;

public class Scroll : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Scroll;

	public override int score {
		get { return 17; }
	}

	public override float time {
		get { return 2.0f; }
	}

	protected override void OnBeforeSlice( int _sliceCount, Vector3[] _points)
	{
		rigidbody.useGravity = true;
		base.OnBeforeSlice ( _sliceCount, _points);
	}

	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
