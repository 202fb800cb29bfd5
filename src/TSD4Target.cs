/*
 * Keeps a static list of active targets. CheckIn adds this target and permits re-adding on
 * OnEnable, and CheckOut removes it and blocks that. With checkflag set, checking out a target
 * never sliced resets the combo, pops a miss and subtracts time. An unsliceable target doubles the
 * penalty from 10 to 20, with a white flash and a sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class TSD4Target : MonoBehaviour {
	
	#region Variables
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new Renderer renderer;
	
	static readonly List<TSD4Target> _targets = new List<TSD4Target>();
	/// <summary>
	/// Read-only wrapper, so other code cannot add or remove entries directly.
	/// </summary>
	public static IList<TSD4Target> targets
	{get{return _targets.AsReadOnly();}}
	
	public bool	m_CanAddList;//ターゲットが切った時にリストから外れない部分に使う
	#endregion
	
	#region Methods
	void Awake(){
		transform = GetComponent<Transform>();	
		renderer = GetComponent<Renderer>();
	}
	
	//中心をVector3で返す。
	public Vector3 GetCenterPosition(){ 
		if(renderer == null) renderer = GetComponent<Renderer>();
		return renderer.bounds.center;
	}

	//ターゲットをリストに加える
	public void CheckIn () {
		m_CanAddList = true;
		AddList ();
	}

	/// <summary>
	/// With checkflag false, the target only leaves the list, with no penalty.
	/// </summary>
	public void CheckOut (bool checkflag = true) {
		m_CanAddList = false;

		RemoveList();

		CustomSliceable custom = GetComponent<CustomSliceable> ();
		SliceableObject sliceObj = GetComponent<SliceableObject> ();

		//チェックフラグが立っていなかったら何もしない
		if (!checkflag) {
			return;
		}

		//一度も切られてなかった時
		if (custom.sliceCount == 0) {
			SingletonMonoBehaviour<ComboManager>.Instance.ResetCombo ();
			SingletonMonoBehaviour<ComboManager>.Instance.IgnoreObject ();

			SingletonMonoBehaviour<PopManager>.Instance.MissPopUp (transform.position);

			float subTime = 10f;
			if (sliceObj.sliceable == false) {
				SingletonMonoBehaviour<FadeManager>.Instance.Flash (Color.white, 0.3f);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("BombCut", 1f, false);
				subTime = 20f;
			}
			SingletonMonoBehaviour<TimeManager>.Instance.SubTime (subTime);
		}
	}

	#region Helper Methods  
	void AddList () {
		// Guards against duplicate entries when OnEnable and CheckIn both add.
		if (targets.Contains (this)) {
			return;
		}
		_targets.Add (this);
	}

	void RemoveList () {	
		if (targets.Contains (this)) {
			_targets.Remove (this);
		}
	}
	#endregion
	
	#region Monobehaviour Methods	
	/// <summary>
	/// Only targets that went through CheckIn return to the list when re-enabled.
	/// </summary>
	void OnEnable(){if(!m_CanAddList) return; 	AddList();}
	void OnDisable(){ 							RemoveList();}
	void OnDestroy(){ 							RemoveList();}
	#endregion
	#endregion
}
