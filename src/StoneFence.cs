/*
 * Stone wall target worth 10 points and 1.0 time. It adds only the stornwall effect, played at the
 * slice center before the base center handler.
 */
using UnityEngine;

public class StoneFence : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.stornwall;

	public override int score {
		get { return 10; }
	}

	public override float time {
		get { return 1.0f; }
	}

	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
