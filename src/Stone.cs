/*
 * Stone target worth 8 points. Start registers it with PlayerApproachObserver, with no sliceCount
 * check. The approach callback applies m_Velocity from the Inspector as an instant velocity change
 * and as torque, marks invoked, and always returns true.
 */
using UnityEngine;

public class Stone : SliceableObject , IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Stone;

	#region Member

	/// <summary>
	/// Set in the Inspector and handed to the observer through approachDistance.
	/// </summary>
	[SerializeField][Label("イベントの発生する距離")]
	private float m_Distance;

	[SerializeField][Label("速力")]
	private Vector3 m_Velocity;

	private Rigidbody m_Rigidbody;

	#endregion



	#region Porpaty

	public float approachDistance {
		get {
			return m_Distance;
		}
		set {
			m_Distance = value;
		}
	}
	
	public float positionZ {
		get {
			return transform.position.z;
		}
	}
	
	
	public Vector3 velocity {
		get {
			return m_Velocity;
		}
		set {
			m_Velocity = value;
		}
	}
	
	/// <summary>
	/// Hides the inherited rigidbody with a GetComponent lookup that is cached after the first
	/// read.
	/// </summary>
	public new Rigidbody rigidbody {
		get {
			if ( m_Rigidbody == null )
				m_Rigidbody = GetComponent < Rigidbody > ();
			return m_Rigidbody;
		}
	}
	
	public bool invoked { get; set; }

	#endregion



	public override int score {
		get { return 8; }
	}

	public override float time {
		get { return 1.0f; }
	}

	void Awake () {
		// Cleared in Awake, so invoked reads false until the approach callback runs SetVelocity.
		invoked = false;
	}
	
	void Start()
	{
		// イベントを追加
		PlayerApproachRegister ();
	}
	
	#region method

	/// <summary>
	/// イベント呼出時メソッド
	/// </summary>
	public bool OnPlayerApproach () {

		SetVelocity ();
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
	
	/// <summary>
	/// 速度を設定する
	/// </summary>
	private void SetVelocity ()
	{
		Debug.Log ("bomb!!");
		// VelocityChange ignores mass, so a velocity of (0, 5, -3) adds exactly that to the body's
		// speed. The torque reuses the same vector in the default force mode.
		rigidbody.AddForce ( velocity, ForceMode.VelocityChange );
		rigidbody.AddTorque(velocity);
		
		invoked = true;

	}

	#endregion

}
