/*
 * A bamboo shoot that starts below ground and rises when the player comes near. Start sinks it to
 * a local y of -2.5, records that as the start, picks a target height and registers with
 * PlayerApproachObserver. Each call to OnPlayerApproach then moves it one frame further along an
 * eased path. Slicing unregisters it, releases its constraints and turns on gravity; after that
 * the piece either freezes or is thrown upward.
 */
using UnityEngine;

public class BambooShoot : SliceableObject, IPlayerApproach {
	
	private const EffectManager.ObjName Objname = EffectManager.ObjName.Bambooshot;

	private Vector3 m_TargetPosition;
	public Vector3 targetPosition {
		get {
			return m_TargetPosition;
		}
		set {
			m_TargetPosition = value;
		}
	}

	/// <summary>
	/// イベントの発生する距離
	/// </summary>
	[Label("イベントの発生する距離")]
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

	/// <summary>
	/// プレイヤーのオブジェクトの位置の取得
	/// </summary>
	public float positionZ {
		get {
			return transform.position.z;
		}
	}

	/// <summary>
	/// 移動時間
	/// </summary>
	[Label("移動時間")]
	[SerializeField]
	private float m_MoveTime;
	public float moveTime {
		get {
			return m_MoveTime;
		}
		set {
			m_MoveTime = value;
		}
	}

	/// <summary>
	/// EaseCurve
	/// </summary>
	[Label("EaseCurve")]
	[SerializeField]
	private AnimationCurve m_EaseAnimationCurve;

	private Vector3 startPosition {
		get;
		set;
	}

	private float timeCount {
		get;
		set;
	}

	private Collider m_Collider;
	private Collider collider {
		get {
			if(m_Collider == null) {
				m_Collider = GetComponent<Collider>();
			}
			return m_Collider;
		}
	}
	
	public override int score { 
		get {
			return 20;
		}
	}
	
	public override float time {
		get {
			return 2.0f;
		}
	}

	void Start() {

		// Sliced pieces carry a positive sliceCount and keep the pose they were given, so they are
		// not moved or registered again.
		if (GetComponent<CustomSliceable>().sliceCount > 0) {
			return;
		}
		
		Vector3 pos = transform.localPosition;

		pos.y = -2.5f;

		transform.localPosition = pos;

		startPosition = transform.localPosition;

		m_TargetPosition = transform.localPosition;

		// Random.Range with integers excludes the upper bound, so RandHeight is 0 or 1 and the
		// target local y is 0 or -1.
		int RandHeight = Random.Range(0,2);

		m_TargetPosition.y = -RandHeight;

		PlayerApproachRegister ();
	}

	public bool OnPlayerApproach() {

		// timeCount builds up across calls, and progress is timeCount divided by moveTime: with
		// moveTime 0.5, after 0.25 seconds the curve is sampled at 0.5.
		timeCount += Time.deltaTime; 

		float t = m_EaseAnimationCurve.Evaluate (timeCount / moveTime);
		
		// Vector3.Slerp treats both positions as vectors from the local origin and interpolates
		// their direction and length, not a straight line between them.
		transform.localPosition = Vector3.Slerp (startPosition, targetPosition, t);
		
		// Once the curve value reaches 1, the shoot is locked in place and the approach is
		// reported as done.
		if( t >= 1.0f ){
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
									RigidbodyConstraints.FreezePositionY | 
									RigidbodyConstraints.FreezePositionZ | 
									RigidbodyConstraints.FreezeRotation;
			return true;
		}
		else
			return transform.localPosition == targetPosition;
	}
	
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}

	protected override void OnAfterSlice(Vector3 _pos) {

		GameObject front = transform.GetChild (0).gameObject;

		if (front.activeSelf) {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
									RigidbodyConstraints.FreezePositionY | 
									RigidbodyConstraints.FreezePositionZ | 
									RigidbodyConstraints.FreezeRotation;
		}else{
			// When the first child is inactive, the piece is launched upward at 5 units per
			// second, with gravity already switched on by OnBeforeSlice.
			rigidbody.velocity = new Vector3(0,5,0);
		}

		base.OnAfterSlice (_pos);

	}

	protected override void OnBeforeSlice(int _sliceCount, Vector3[] _points) {
		rigidbody.constraints = RigidbodyConstraints.None;
		rigidbody.useGravity = true;
		// Removed from the observer before the slice, so approach events no longer drive its
		// position while it falls.
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.RemoveApproachEvent (this);
		base.OnBeforeSlice (_sliceCount, _points);
	}

	protected override void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay (_centerpos, Objname);
		base.GetCenter (_centerpos);
	}
}
