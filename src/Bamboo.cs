using UnityEngine;

/// <summary>
/// A bamboo stalk worth 7 score and 1.0 time. Before a slice its constraints are cleared so the
/// pieces can move. After the slice, if its first child is still active, position and rotation are
/// frozen again so that piece stays where it is.
/// </summary>
public class Bamboo : SliceableObject {
	
	private const EffectManager.ObjName Objname = EffectManager.ObjName.Bamboo;

	public override int score { 
		get {
			return 7;
		}
	}
	
	public override float time {
		get {
			return 1.0f;
		}
	}

	protected override void OnAfterSlice(Vector3 _pos) {

		GameObject front = transform.GetChild (0).gameObject;

		if (front.activeSelf) {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
									RigidbodyConstraints.FreezePositionY | 
									RigidbodyConstraints.FreezePositionZ | 
									RigidbodyConstraints.FreezeRotation;
		}

		base.OnAfterSlice (_pos);
	}

	protected override void OnBeforeSlice(int _sliceCount, Vector3[] _points) {
		rigidbody.constraints = RigidbodyConstraints.None;
		base.OnBeforeSlice (_sliceCount, _points);
	}

	protected override void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, Objname);
		base.GetCenter (_centerpos);
	}
}
