/*
 * An arrow that sits frozen until the player comes near, then flies along its negative forward
 * axis. Start freezes its position and registers it with PlayerApproachObserver. OnPlayerApproach
 * lifts the constraints and sets MoveFlag, after which Update sets its velocity every frame.
 * Slicing turns on gravity and stops the main particle effect.
 */
using UnityEngine;

public class Arrow : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Arrow;

	[SerializeField]
	private float m_ApproachDistance;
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

	private float AngularVelocity = 360f;

	private float m_Power = 500;
	public float power {
		get {
			return m_Power;
		}
		set {
			m_Power = value;
		}
	}

	[SerializeField]
	private ParticleSystem MainPa;

	public override int score { 
		get {
			return 25;
		}
	}
	
	public override float time {
		get {
			return 2.0f;
		}
	}

	bool MoveFlag;

	TSD4Target Tsdtarget;

	void Start() {

		// Pieces made by slicing carry a positive sliceCount and skip this setup, so they are
		// neither frozen nor registered, and Tsdtarget stays unset.
		if (GetComponent<CustomSliceable>().sliceCount > 0) {
			return;
		}

		Tsdtarget = GetComponent<TSD4Target> ();

		PlayerApproachRegister ();

		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
	}

	void Update() {
		if (MoveFlag == false) return;

		// Velocity is power times deltaTime, so it changes with the frame rate. Power 500 at a
		// deltaTime of 0.02 gives 10 units per second, and a fifth of that, 2, while m_CanAddList
		// is set.
		float pow = (Tsdtarget.m_CanAddList)? power / 5 : power;
		rigidbody.velocity = -transform.forward * pow * Time.deltaTime;
	}

	public bool OnPlayerApproach() {
		MoveFlag = true;
		rigidbody.constraints = RigidbodyConstraints.None;
		return true;
	}

	protected override void OnAfterSlice(Vector3 _pos) {
		MainPa.Stop ();
		base.OnAfterSlice (_pos);
	}

	protected override void OnBeforeSlice(int _sliceCount, Vector3[] _points) {
		rigidbody.useGravity = true;
		base.OnBeforeSlice (_sliceCount, _points);
	}

	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}

	protected override void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, Objname);
		base.GetCenter (_centerpos);
	}
}
