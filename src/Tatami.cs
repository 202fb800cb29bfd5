/*
 * Tatami mat target worth 13 points that tips over when the player approaches. Start skips sliced
 * copies, registers with PlayerApproachObserver and makes the box collider a trigger. Each
 * approach call rotates the mat about x from 0 toward -90 degrees, then restores a solid collider
 * and gravity. A slice ends the motion early in the same way.
 */
using UnityEngine;

public class Tatami : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.tatami;

	public override int score {
		get { return 13; }
	}

	public override float time {
		get { return 2.0f; }
	}

	#region member
	
	private float m_ApproachDistance = 13.0f;
	
	#endregion
	
	#region property
	
	public float approachDistance {
		get {
			return m_ApproachDistance;
		}
		set {
			m_ApproachDistance = value;
		}
	}
	
	public float positionZ {
		get {
			return transform.position.z;
		}
	}
	
	#endregion
	
	/// <summary>
	/// 回転軸に対する角度
	/// </summary>
	float GoalPos;
	
	private float Lerptime = 0;
	
	private bool MoveFlg = true;
	
	BoxCollider collider;
	
	// Use this for initialization
	void Start(){
		if (GetComponent<CustomSliceable > ().sliceCount > 0)	return;
		
		//　イベントを追加
		PlayerApproachRegister ();
		collider = GetComponent < BoxCollider > ();
		collider.isTrigger = true;
	}

	
	#region method
	
	/// <summary>
	/// イベント呼出メソッド
	/// </summary>
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}
	
	/// <summary>
	/// イベント呼出時メソッド
	/// </summary>
	public bool OnPlayerApproach () {
		
		// Lerptime grows twice as fast as real time. With 0.25 s gathered it is 0.5 and the angle
		// is -45 degrees, and Mathf.Lerp clamps at -90 once Lerptime passes 1.
		Lerptime += Time.deltaTime * 2f;
			transform.localEulerAngles = new Vector3( Mathf.Lerp( 0f, -90f, Lerptime ),0f,0f);
		
		if(Lerptime > 1f)
		{
			collider.isTrigger = false;
			rigidbody.useGravity = true;
			MoveFlg = false;
		}
		// Returns false while the mat is still tipping, and true once Lerptime has passed 1 or a
		// slice has cleared MoveFlg.
		return !MoveFlg;
	}
	
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}

	protected override void OnBeforeSlice (int _sliceCount, Vector3[] _points)
	{
		MoveFlg = false;
		// collider is assigned only in Start of an unsliced object, so it can be null here.
		if (collider != null) {
			collider.isTrigger =false;
		}
		rigidbody.useGravity = true;
		base.OnBeforeSlice (_sliceCount, _points);
	}


	#endregion

}
