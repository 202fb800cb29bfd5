/*
 * Watermelon variant worth 10 points whose approach distance and launch velocity come only from
 * Inspector fields and are exposed read-only. Awake caches the Transform, and Start registers with
 * PlayerApproachObserver without checking sliceCount. The approach callback adds m_Velocity as an
 * instant velocity change and as torque, sets invoked, and always returns true. It applies no back
 * offset and never changes gravity.
 */
using UnityEngine;

public class WaterMelon2 : SliceableObject , IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.WaterMeron;

	public override int score {
		get { return 10; }
	}

	public override float time {
		get { return 1.0f; }
	}

	#region Member

	[SerializeField][Label("イベントの発生する距離")]
	private float m_Distance;
	
	[SerializeField][Label("速力")]
	private Vector3 m_Velocity;

	private Rigidbody m_Rigidbody;

	#endregion



	#region Porpaty
	
	/// <summary>
	/// Filled in Awake, and positionZ reads through it.
	/// </summary>
	public new Transform transform{ get; private set; }
	
	
	public float approachDistance {
		get {
			return m_Distance;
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
	}
	
	public new Rigidbody rigidbody {
		get {
			if ( m_Rigidbody == null )
				m_Rigidbody = GetComponent < Rigidbody > ();
			return m_Rigidbody;
		}
	}

	public bool invoked { get; set; }

	#endregion
	
	
	void Awake () {
		transform = GetComponent <Transform> ();
	}

	
	void Start()
	{
		PlayerApproachRegister ();
	}
	
	public bool OnPlayerApproach () {
		
		SetVelocity ();
		
		return true;
	}

	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}

	private void SetVelocity(){

		// Because VelocityChange ignores mass, m_Velocity is added directly to the body's speed,
		// and the same vector is applied as torque.
		rigidbody.AddForce ( velocity, ForceMode.VelocityChange );
		rigidbody.AddTorque(velocity);

		invoked = true;

	}

	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}

}
