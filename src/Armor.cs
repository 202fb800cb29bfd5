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
		// Plays the effect with ObjName.none, not the Armor name held in Objname.
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, EffectManager.ObjName.none);
		base.GetCenter (_centerpos);
	}
}
