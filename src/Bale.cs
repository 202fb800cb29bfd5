/*
 * A bale that is pushed sideways when the player comes near. Start registers it with
 * PlayerApproachObserver, and OnPlayerApproach applies one push along world +x and returns true.
 * Slicing clears movable.
 */
using UnityEngine;

public class Bale : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Bale;

	[SerializeField]
	private float m_Distance;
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

	[SerializeField]
	private float m_Power;
	public float power {
		get {
			return m_Power;
		}
		set {
			m_Power = value;
		}
	}

	public override int score { 
		get {
			return 20;
		}
	}
	
	public override float time {
		get {
			return 1.0f;
		}
	}

	private bool m_Movable = true;
	public bool movable {
		get {
			return m_Movable;
		}
		private set {
			m_Movable = value;
		}
	}

	void Start() {
		PlayerApproachRegister ();
	}

	public bool OnPlayerApproach() {

		// ForceMode.Acceleration ignores mass, so one call adds power times the physics step to
		// the velocity: power 100 with a 0.02 step gives 2 units per second.
		rigidbody.AddForce (Vector3.right * power, ForceMode.Acceleration);

		return true;
	}
	
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}
	
	protected override void OnAfterSlice(Vector3 _pos) {
		base.OnAfterSlice (_pos);
		movable = false;
	}

	private Rigidbody m_Rigidbody;
	/// <summary>
	/// Looks up the Rigidbody on first access and caches it for later calls.
	/// </summary>
	public Rigidbody rigidbody {
		get {
			if(m_Rigidbody == null)
			{
				m_Rigidbody = GetComponent<Rigidbody>();
			}
			return m_Rigidbody;
		}
	}

	protected override void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, Objname);
		base.GetCenter (_centerpos);
	}
}
