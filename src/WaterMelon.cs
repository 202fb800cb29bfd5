/*
 * Watermelon target worth 10 points. In Awake it moves 10 units back along z and registers for the
 * approach event; when the callback fires it launches with m_LaunchVelocity and a random spin.
 * Sliced copies, whose sliceCount is above zero, skip all of Awake. Gravity stays off while
 * m_AngulerVelocity is above zero and returns after a slice, when the spin range is also zeroed.
 */
using UnityEngine;

public class WaterMelon : SliceableObject , IPlayerApproach {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.WaterMeron;

	public override int score {
		get { return 10; }
	}

	public override float time {
		get { return 1.0f; }
	}

	/// <summary>
	/// Bounds the random spin set on approach, drawn between minus and plus this value. When it is
	/// zero, Awake leaves gravity on.
	/// </summary>
	[SerializeField][Range(0f,20f)]
	private float m_AngulerVelocity;

	private Transform m_Transform;

	private Vector3 m_LaunchVelocity = new Vector3 (0f, 0f, -5f);
	
	private float m_LaunchDistance = 70f;
	
	private Vector3 BackDistance = new Vector3 (0f, 0f, 10f);
	
	public new Transform transform{
		
		get {
			if(m_Transform == null)
				m_Transform = GetComponent <Transform> ();
			return m_Transform;
		}
	}
	
	public float approachDistance {
		
		get {
			return m_LaunchDistance;
		}
		set {
			m_LaunchDistance = value;
		}
	}
	
	public float positionZ {
		get {
			return transform.position.z;
		}
	}
	
	public Vector3 velocity {
		
		get {
			return m_LaunchVelocity;
		}
		set {
			m_LaunchVelocity = value;
		}
	}
	
	void Awake () {
		
		// This setup runs in Awake rather than Start, so the offset and registration happen as
		// soon as the component wakes.
		if (GetComponent<CustomSliceable > ().sliceCount > 0)
			return;
		
		//　カメラの前を避けて生成する
		transform.position += BackDistance;
		
		//　出現をリアルタイムにするための条件 
		if(m_AngulerVelocity > 0){
			rigidbody.useGravity = false;
			rigidbody.angularDrag = 0.0f;
		}
		
		//　イベントを呼び出す
		PlayerApproachRegister ();	
	}
	
	#region method
	
	/// <summary>
	/// イベント呼出時メソッド
	/// </summary>
	public bool OnPlayerApproach () {

		// With the default (0, 0, -5) the melon moves 5 units per second toward negative z,
		// replacing any velocity it had.
		rigidbody.velocity = velocity;
		
		rigidbody.angularVelocity = RandomUtility.Vector3Range ( -m_AngulerVelocity, m_AngulerVelocity );
		
		return true;
	}
	
	/// <summary>
	/// イベント呼出メソッド
	/// </summary>
	public void PlayerApproachRegister () {
		SingletonMonoBehaviour<PlayerApproachObserver>.Instance.AddApproachEvent (this);
	}

	#endregion

	protected override void OnAfterSlice (Vector3 _pos)
	{
		// With the spin range zeroed, a later approach call gives no spin.
		m_AngulerVelocity = 0.0f;
		base.OnAfterSlice (_pos);
		rigidbody.useGravity = true;
	}

	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
