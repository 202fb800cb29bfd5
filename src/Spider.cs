/*
 * Spider target worth 20 points that stays hidden until the approach callback lowers it from its
 * start position. Start skips sliced copies, picks a target with the same local x and z and a
 * random y between -1.5 and 0, registers with PlayerApproachObserver, hides a renderer and records
 * the start position. Each OnPlayerApproach call advances a timer and slerps toward the target. A
 * slice clears constraints, enables gravity and sets the timer to -1.
 */
using UnityEngine;

public class Spider : SliceableObject, IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.Spider;

	#region member
	
	private float m_ApproachDistance = 15.0f;
	
	private Vector3 m_TargetPosition;
	
	/// <summary>
	/// Duration of the drop in seconds. With 1.0 and 0.5 s gathered, t is 0.5, which is halfway
	/// along the slerp.
	/// </summary>
	private float m_MoveTime = 1.0f;

	[SerializeField][HideInInspector]
	private bool m_First;

	Rigidbody m_rigidbody;
	
	
	#endregion
	
	#region property
	
	public Vector3 targetPosition {
		
		get {
			return m_TargetPosition;
		}
		set {
			m_TargetPosition = value;
		}
	}
	
	public float moveTime {
		get {
			return m_MoveTime;
		}
		set {
			m_MoveTime = value;
		}
	}
	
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
	
	private Vector3 startPosition {
		get;
		set;
	}
	
	private float timeCount {
		get;
		set;
	}
		
	private Rigidbody Rigid{
		get{
			if(m_rigidbody == null)
				m_rigidbody = GetComponent <Rigidbody>();
			return m_rigidbody;
		}
	}
	
	private new Renderer renderer{
		get;
		set;
	}
	#endregion

	public override int score {
		get { return 20; }
	}


	public override float time {
		get { return 2.0f; }
	}
	
	void Start() {

		if (GetComponent<CustomSliceable > ().sliceCount > 0)
			return;

		//　移動先の初期化
		targetPosition = new Vector3(transform.localPosition.x,Random.Range(-1.5f,0f),transform.localPosition.z);
		
		//　イベントを追加
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent(this);
		// GetComponentInChildren also searches this object, so the renderer hidden here may be the
		// spider's own.
		renderer = GetComponentInChildren<Renderer > ();
		renderer.enabled = false;
		startPosition = transform.localPosition;
	
	}
	
	/// <summary>
	/// 移動
	/// </summary>
	public bool OnPlayerApproach () {
		// Progress grows only by the time added on each call. Vector3.Slerp clamps t, so at t 1.2
		// the spider sits on the target. The body freezes only once t passes 1, and true is
		// returned from t equal to 1.
		renderer.enabled = true;
		timeCount += Time.deltaTime;
		float t = timeCount / moveTime;
      	transform.localPosition = Vector3.Slerp(startPosition,targetPosition, t);
		if(t>1.0f)
		{
			Rigid.constraints = RigidbodyConstraints.FreezeAll;
		}
		return t >= 1.0f;
	}
	
	/// <summary>
	/// イベント呼出メソッド
	/// </summary>
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}

	protected override void OnAfterSlice (Vector3 _pos)
	{
		// On the first slice, the body is frozen when the first child is inactive, so that piece
		// stays where it is.
		if(GetComponent<CustomSliceable>().sliceCount == 1)
		{
			GameObject join = transform.GetChild(0).gameObject;
			if (!join.activeSelf) {
				Rigid.constraints = RigidbodyConstraints.FreezeAll;
			} 
		}
		// With the timer at -1, any later approach call starts from negative progress, which Slerp
		// clamps to the start position.
		timeCount = -1;
		Rigid.useGravity = true;
		base.OnAfterSlice (_pos);
	}
	
	protected override void OnBeforeSlice( int _sliceCount, Vector3[] _points)
	{
		// The trail is switched off only when the CustomSliceable count is still zero, which means
		// the first slice.
		if(GetComponent<CustomSliceable>().sliceCount == 0)
		{
			 GetComponentInChildren<TrailRenderer > ().enabled = false;
		}
		Rigid.constraints = RigidbodyConstraints.None;
		base.OnBeforeSlice( _sliceCount, _points );
	}
	
	
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}


}
