/*
 * Keeps a static list of Pauser components, each added in Start and removed in OnDestroy. Pause
 * has every listed instance disable its hierarchy's enabled behaviours, record and sleep awake
 * rigidbodies, and pause playing particle systems. Resume restores exactly what was recorded, and
 * the static isPause flag makes repeated Pause or Resume calls do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pauser : MonoBehaviour {

	static private bool m_isPause;

	private Behaviour[] pauseBehaviours;
	private Rigidbody[] pauseRigidbodies;
	private Vector3[] pauseRigidbodyVelocities;
	private Vector3[] pauseRigidbodyAngluerVelocities;
	private ParticleSystem[] pauseParticeSystems;

	/// <summary>
	/// The list is static, so it outlives scene loads. Entries leave it only through OnDestroy,
	/// RemovePauser or Reset.
	/// </summary>
	static private List<Pauser> m_Pausable = new List<Pauser>();

	static public List<Pauser> pauser
	{
		get
		{
			return m_Pausable;
		}
	}

	static public bool isPause
	{
		get
		{
			return m_isPause;
		}
		set
		{
			m_isPause = value;
		}
	}

	void Start()
	{
		// AddPauser itself does not check for duplicates, so this check keeps an explicitly added
		// instance from being listed twice.
		if( ! pauser.Contains( this ))
		{
			AddPauser( this );
		}
	}

	void OnPause()
	{
		//停止するビヘイビアの選択(包括的なプログラミングを行うためのクラスのこと)
		pauseBehaviours = Array.FindAll(
				GetComponentsInChildren<Behaviour>(),
				behav => behav.enabled);

		// The exact type test spares only Image itself, not its subclasses. The Pauser is disabled
		// too, but OnResume is still called directly.
		foreach ( Behaviour behav in pauseBehaviours ) {
			if(behav.GetType() != typeof(UnityEngine.UI.Image)){
				behav.enabled = false;
			}
		}

		//停止する剛体の選択
		pauseRigidbodies = Array.FindAll(
				GetComponentsInChildren<Rigidbody>(),
				rigid => ! rigid.IsSleeping());
		//停止する剛体の速度, 角度を取得
		pauseRigidbodyVelocities = new Vector3[pauseRigidbodies.Length];
		// Velocities are stored by index alongside pauseRigidbodies and read back with the same
		// index in OnResume.
		pauseRigidbodyAngluerVelocities = new Vector3[pauseRigidbodies.Length];
		for( int i=0; i<pauseRigidbodies.Length; i++ ){
			pauseRigidbodyVelocities[i]
				= pauseRigidbodies[i].velocity;
			pauseRigidbodyAngluerVelocities[i]
				= pauseRigidbodies[i].angularVelocity;
			pauseRigidbodies[i].Sleep();
		}

		//パーティクルシステムの停止
		pauseParticeSystems = Array.FindAll(
				GetComponentsInChildren<ParticleSystem>(),
				ps => ps.isPlaying);
		foreach( ParticleSystem ps in pauseParticeSystems ){
			ps.enableEmission = false;
			ps.Pause();
		}
	}

	void OnResume()
	{
		// One that joined the list during the pause (a section built under the result) was never paused.
		if( pauseBehaviours == null ) return;
		//一時的に停止中のビヘイビアの再開
		foreach( Behaviour behav in pauseBehaviours )
			behav.enabled = true;
		pauseBehaviours = null;

		//一時的に停止中の剛体の再開
		for( int i=0; i<pauseRigidbodies.Length; i++ ){
			pauseRigidbodies[i].WakeUp();
			// Stored velocities are written back only to non-kinematic bodies; kinematic ones are
			// just woken.
			if( ! pauseRigidbodies[i].isKinematic ){
				pauseRigidbodies[i].velocity
					= pauseRigidbodyVelocities[i];
				pauseRigidbodies[i].angularVelocity
					= pauseRigidbodyAngluerVelocities[i];
			}
		}
		pauseRigidbodies = null;
		pauseRigidbodyVelocities = null;
		pauseRigidbodyAngluerVelocities = null;

		//パーティクルシステム再開
		foreach( ParticleSystem ps in pauseParticeSystems ){
			ps.enableEmission = true;
			ps.Play();
		}
	}

	//[クラスメソッド]
	public static void Pause()
	{
		// With no registered Pauser, isPause stays false, so a later Resume does nothing.
		if( isPause || pauser.Count == 0 ) return;
		Debug.Log ("pause");
		foreach( Pauser p in pauser )
			p.OnPause();
		
		isPause = true;
	}

	//[クラスメソッド]
	public static void Resume()
	{
		if( ! isPause ) return;
		
		foreach( Pauser p in pauser )
			p.OnResume();
		
		isPause = false;
	}

	//[クラスメソッド]
	public static void Reset()
	{
		// Resuming first re-enables recorded objects before the list is emptied. Otherwise they
		// would stay disabled with nothing to restore them.
		Resume();
		m_Pausable.Clear();
	}

	//[クラスメソッド]
	public static void AddPauser( Pauser _pauser )
	{
		pauser.Add( _pauser );
	}

	//[クラスメソッド]
	public static void RemovePauser( Pauser _pauser )
	{
		pauser.Remove( _pauser );
	}

	//[オブジェクト破棄時に呼ばれるメソッド]:
	void OnDestroy()
	{
		RemovePauser( this );
	}
}
