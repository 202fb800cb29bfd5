/*
 * Hand ball target worth 20 points and 2.0 time. It adds only the Temari effect, played at the
 * slice center before the base center handler runs.
 */
using UnityEngine;

public class Temari : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Temari;

	public override int score {
		get { return 20; }
	}

	public override float time {
		get { return 2.0f; }
	}

	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
