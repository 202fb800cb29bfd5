/*
 * Spear target worth 20 points that waits with all position axes frozen until the approach
 * callback releases it. Start skips sliced copies, caches the TSD4Target read by Update and
 * registers with PlayerApproachObserver. After OnPlayerApproach sets MoveFlag and clears the
 * constraints, Update drives the spear along its own up axis every frame. Before a slice, gravity
 * returns and velocity is zeroed; after a slice the MainPa particles stop.
 */
using UnityEngine;

public class Spear : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Arrow;

	public override int score {
		get { return 20; }
	}

	public override float time {
		get { return 2.0f; }
	}
	
	#region member
	
	private float m_ApproachDistance = 50.0f;
	
	private float m_Power = 500.0f;
	
	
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
	
	public float power {
		get {
			return m_Power;
		}
		set {
			m_Power = value;
		}
	}
	
	#endregion
	
	void Start () {
		
		if (GetComponent<CustomSliceable > ().sliceCount > 0)
			return;
		
		Tsdtarget = GetComponent<TSD4Target>();
		
		//　イベントを呼び出す
		PlayerApproachRegister ();
		
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ 
			| RigidbodyConstraints.FreezePositionY
				| RigidbodyConstraints.FreezePositionX;
	}
	
	
	private bool MoveFlag;
	
	private TSD4Target Tsdtarget;
	
	// Update is called once per frame
	void Update () {
		
		if(!MoveFlag)return;

		// Velocity is overwritten each frame, not added to. With power 500 and a 0.02 s frame the
		// speed is 10; when m_CanAddList is set, power is cut by five and the speed drops to 2.
		float power = Tsdtarget.m_CanAddList ? this.power / 5.0f : this.power;
			
			rigidbody.velocity = transform.up * power * Time.deltaTime;
	}
	
	/// <summary>
	/// イベント呼出時メソッド
	/// </summary>
	public bool OnPlayerApproach () {
		
		// MoveFlag is never cleared in the code shown, so Update keeps setting velocity from this
		// point on.
		MoveFlag = true;
		rigidbody.constraints = RigidbodyConstraints.None;
		return true;
	}

	
	[SerializeField]
	private ParticleSystem MainPa;

	protected override void OnAfterSlice (Vector3 _pos)
	{
		MainPa.Stop ();

		base.OnAfterSlice (_pos);
	}

	protected override void OnBeforeSlice (int _sliceCount, Vector3[] _points)
	{
		rigidbody.useGravity = true;
		rigidbody.velocity = Vector3.zero;
		base.OnBeforeSlice (_sliceCount, _points);
	}

	
	#region method
	
	/// <summary>
	/// イベント呼出メソッド
	/// </summary>
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}
	
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
	
	#endregion
}
