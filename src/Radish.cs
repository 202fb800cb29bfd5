/*
 * Radish target worth 12 points and 1.0 time that hangs spinning until the approach callback sends
 * it toward the player. Start skips objects whose sliceCount is above zero. For the rest it moves
 * the radish 10 units back along z, gives it a random spin and registers it with
 * PlayerApproachObserver. The first slice turns gravity back on so the pieces fall.
 */
using UnityEngine;

public class Radish : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Radish;

	public override int score {
		get { return 12; }
	}

	public override float time {
		get { return 1.0f; }
	}

	private Transform m_Transform;
	
	/// <summary>
	/// Returned to the observer through approachDistance. While it is above zero, Start turns off
	/// gravity and angular drag, so the radish floats and keeps its spin.
	/// </summary>
	private float m_MoveStartDistance = 70f;
	
	private Vector3 BackDistance = new Vector3 (0f, 0f, 10f);
	
	/// <summary>
	/// Hides the inherited transform with a GetComponent lookup that runs on the first read and is
	/// cached after that.
	/// </summary>
	public new Transform transform {
		
		get {
			if (m_Transform == null)
				m_Transform = GetComponent<Transform> ();
			return m_Transform;
		}
	}
	
	public float approachDistance {
		
		get {
			return m_MoveStartDistance;
		}
		set {
			m_MoveStartDistance = value;
		}
	}
	
	public float positionZ {
		get {
			return transform.position.z;
		}
	}

	void Start(){
		// With sliceCount above zero, all setup is skipped, so the offset, spin and registration
		// happen only for an unsliced object.
		if (GetComponent<CustomSliceable > ().sliceCount > 0)return;
		
		//　出現をリアルタイムにするための条件 
		if(m_MoveStartDistance > 0){
			rigidbody.useGravity = false;
			rigidbody.angularDrag = 0.0f;
		}
		
		//　カメラの前を避けて生成する
		transform.position += BackDistance;
		
		//　回転させる
		rigidbody.angularVelocity = RandomUtility.Vector3Range (-5.0f, 5.0f);
		
		//　イベントを呼び出す
		PlayerApproachRegister ();	
	}
	
	/// <summary>
	/// イベント呼出時メソッド
	/// </summary>
	public bool OnPlayerApproach () {
		
		// This replaces any current velocity with 5 units per second toward negative z, and the
		// method returns true on every call.
		rigidbody.velocity = new Vector3 (0.0f, 0.0f, -5.0f);
		
		return true;
	}
	
	/// <summary>
	/// イベント呼出メソッド
	/// </summary>
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}
	
	
	protected override void OnAfterSlice (Vector3 _pos)
	{
		base.OnAfterSlice (_pos);
	}
	
	protected override void OnBeforeSlice( int _sliceCount, Vector3[] _points)
	{
		base.OnBeforeSlice( _sliceCount, _points );	
		
		// Only a slice at count zero restores gravity, which Start may have turned off.
		if(_sliceCount == 0)
		{
			rigidbody.useGravity = true;
		}
	}
	
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
