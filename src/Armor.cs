/*
 * A sliceable object worth 30 score and 2.0 time. When its center is reported, it plays the Armor
 * effect there and then runs the base handling.
 */
using UnityEngine;

public class Armor : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Armor;

	public override int score { 
		get {
			return 30;
		}
	}
	
	public override float time {
		get {
			return 2.0f;
		}
	}

	protected override void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, Objname);
		base.GetCenter (_centerpos);
	}
}
