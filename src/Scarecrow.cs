/*
 * Scarecrow target worth 13 points. Its constraints are cleared before each slice. After the slice
 * its box collider becomes a trigger, and it is frozen in place while its first child is still
 * active. A piece that falls into a trigger tagged RiverFloor spawns a river effect and plays the
 * WaterHit sound.
 */
using UnityEngine;

public class Scarecrow : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Scarecrow;

	public override int score {
		get { return 13; }
	}

	public override float time {
		get { return 1.0f; }
	}

	/// <summary>
	/// 切る前の処理
	/// </summary>
	protected override void OnAfterSlice(Vector3 _pos)
	{
		GetComponent <BoxCollider>().isTrigger = true;
		GameObject wood = transform.GetChild(0).gameObject;
				
		// The body is frozen only while the first child is active. Otherwise it keeps the cleared
		// constraints and can fall.
		if(wood.activeSelf)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		
		base.OnAfterSlice(_pos);
	}
	
	
	/// <summary>
	/// 切った後の処理
	/// </summary>
	protected override void OnBeforeSlice( int  _sliceCount, Vector3[] _points )
	{
		rigidbody.constraints = RigidbodyConstraints.None;

		base.OnBeforeSlice( _sliceCount, _points );	
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "RiverFloor") {
			// Only downward motion counts, so a piece rising through the floor makes no splash or
			// sound.
			if(rigidbody.velocity.y < 0)
			{
				SingletonMonoBehaviour<RiverEffectManager>.Instance.EffectIns(this.transform.position);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("WaterHit",1.0f);
			}
		}	
	}
	
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
