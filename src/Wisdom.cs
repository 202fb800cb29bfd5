/*
 * Target worth 20 points that starts with its TSD4Target, CustomSliceable and Animator disabled
 * until Init enables them and calls CheckIn. Before each slice, the CustomSliceable count drives
 * the parent's WisdomMove. Every tenth slice triggers knockBack and Damage, counts above 50 call
 * Crisis, and counts above Hp call Des and CheckOut(true).
 */
using UnityEngine;

public class Wisdom : SliceableObject {

	private const int Hp = 100;

	TSD4Target TSD;
	CustomSliceable Sliceble;
	Animator Anime;
	WisdomMove WisdomMoveSc;
	bool MoveFlag = false;

	public override int score {
		get { return 20; }
	}

	public override float time {
		get { return 1.3f; }
	}

	void Start(){
		TSD = GetComponent<TSD4Target > ();
		TSD.enabled = false;
		Sliceble = GetComponent<CustomSliceable>();
		Sliceble.enabled = false;
		Anime = GetComponent<Animator> ();
		Anime.enabled = false;
		// The object needs a parent with a WisdomMove, which the slice handler later calls.
		WisdomMoveSc = transform.parent.GetComponent<WisdomMove> ();
	}

	void Update(){
		// Until Init sets MoveFlag, CheckOut(false) is called on every frame in which m_CanAddList
		// is set.
		if(TSD.m_CanAddList && !MoveFlag)TSD.CheckOut(false);

		// Pressing P calls Des on the parent's WisdomMove at any time.
		if(Input.GetKeyDown(KeyCode.P))transform.parent.GetComponent<WisdomMove>().Des();

	}

	public void Init(){
		MoveFlag = true;
		TSD.enabled = true;
		TSD.CheckIn();
		Sliceble.enabled = true;
		Anime.enabled = true;
	}

	public void Attack(){
		Anime.SetTrigger("Attack");
	}


	protected override void OnAfterSlice (Vector3 _pos)
	{
		base.OnAfterSlice (_pos);
	}

	protected override void OnBeforeSlice( int _sliceCount, Vector3[] _points )
	{
		// The count is read before the base handler runs. Knockback fires at 10, 20 and so on,
		// Crisis is called on every slice from 51, and Des with CheckOut runs on every slice from
		// 101.
		if (Sliceble.sliceCount != 0 && Sliceble.sliceCount % 10 == 0) {
			Anime.SetTrigger("knockBack");
			WisdomMoveSc.Damage();
		}

		if (Sliceble.sliceCount > 50) {
			WisdomMoveSc.Crisis();
		}

		if (Sliceble.sliceCount > Hp) {
			WisdomMoveSc.Des();
			TSD.CheckOut (true);
		}
		base.OnBeforeSlice( _sliceCount, _points );	
	}

}
