/*
 * Floating wisp target worth 15 points that circles its start point until cut, then drops and
 * fades. Start skips sliced copies, turns off gravity, freezes rotation, seeds the timer with
 * delay and saves the start position. Update sweeps it along a wide horizontal cosine path with a
 * small, faster vertical bob. A slice plays WillCut, enables gravity, removes a child particle
 * system, stops the motion and starts a single fade.
 */
using UnityEngine;
using System.Collections;
public class WillOTheWisp : SliceableObject {

	private const EffectManager.ObjName Objname = EffectManager.ObjName.WillOTheWisp;

	public override int score {
		get { return 15; }
	}

	public override float time {
		get { return 2.0f; }
	}

	[SerializeField]
	private float m_Speed;

	/// <summary>
	/// Copied into timeCount in Start, so it sets the starting phase of the motion in radians.
	/// </summary>
	[Range(0.0f,359.0f)][SerializeField]
	private float delay;
	private bool IsFade = false;
	private readonly float MoveRaduisY = 0.2f;
	private readonly float MoveSpeedMutiPlayY  = 5f;


	[SerializeField]
	private float m_MoveRadiusX = 4f;

	private Vector3 startPosition { get; set; }
	private float timeCount { get; set; }
	public float xRange {
		get{ return m_MoveRadiusX;}
	}
	private float speed {
		get{ return m_Speed;}
	}
	public float power{
		get { return m_Speed; }
	}

	public new Rigidbody rigidbody{ get; private set; }

	private bool IsMove = true;

	void Awake () {
		rigidbody = GetComponent<Rigidbody>();
	}
	
	void Start () {
		
		if (GetComponent<CustomSliceable > ().sliceCount > 0)	return;
		
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// 移動のディレイ設定
		timeCount = delay;
		//初期位置を保存する
		startPosition = transform.position;
	}

	void Update () {

		if(!IsMove)return;
		// 時間更新
		timeCount += Time.deltaTime * speed;
		//　移動
		float tmp = Mathf.Repeat( timeCount, Mathf.PI * 2 );
		// Repeat keeps tmp in the range 0 to 2π. With xRange 4, x swings between -4 and 4 once per
		// cycle, while y bobs by ±0.2 five times per cycle. For example, at tmp = π/2, x is 0 and
		// y is 0.2.
		transform.position = new Vector3(Mathf.Cos(tmp) * xRange,Mathf.Sin(tmp * MoveSpeedMutiPlayY) * MoveRaduisY, 0) + startPosition ;
	}

	private IEnumerator FadeOut(){
		float alpha = 1;
		// Alpha drops by the elapsed time each frame, so the fade lasts about one second before
		// the object is destroyed.
		while(alpha >= 0) {
			alpha -= Time.deltaTime;
			renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
			yield return 0; 
		}
		Destroy(gameObject);
	}

	protected override void OnBeforeSlice( int _sliceCount, Vector3[] _points )
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("WillCut",0.8f);
		base.OnBeforeSlice( _sliceCount, _points );	
	}

	/// <summary>
	/// 切る前の処理
	/// </summary>
	protected override void OnAfterSlice (Vector3 _pos)
	{

		rigidbody.useGravity = true;

		Destroy (this.GetComponentInChildren<ParticleSystem > ());
		IsMove = false;
		base.OnAfterSlice (_pos);

		// IsFade keeps a repeated slice from starting a second fade coroutine.
		if(!IsFade)
		{
			StartCoroutine ("FadeOut");
			IsFade = true;
		}
	}
	protected override void GetCenter(Vector3 _centerpos)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.EffectPlay( _centerpos, Objname );
		
		base.GetCenter(_centerpos);
	}
}
