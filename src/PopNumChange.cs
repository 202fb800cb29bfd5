/*
 * Controls the digit slots of a number effect. It can swap a slot's particle mesh or hide a slot.
 * It can also disable EffectDestroy and destroy the object after a delay through DelayManager.
 */
using UnityEngine;

public class PopNumChange : MonoBehaviour {

	[SerializeField]
	GameObject[] Number = new GameObject[3];
	
	public void ChangeNum(Mesh _me, int _nm) {
		Number [_nm].GetComponent<ParticleSystemRenderer> ().mesh = _me;
	}

	public void NoneActive(int _nm) {
		Number [_nm].SetActive (false);
	}

	public void Des(float _interval) {
		GetComponent<EffectDestroy> ().enabled = false;
		SingletonMonoBehaviour<DelayManager>.Instance.Delay(()=>{
			if(gameObject != null)Destroy(this.gameObject);},_interval);
	}
}
