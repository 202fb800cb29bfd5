/*
 * Generic singleton base: Instance searches the scene once and caches the result. Enabling a
 * duplicate destroys it, and disabling or destroying clears the cache.
 */
using UnityEngine;

public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	//以下、インスタンスへのアクセスを提供するためのプロパティ
	private static T instance;
	public static T Instance {
		get {
			//指定した型(シングルトンとして動作させたいクラスのこと)で、シーン中のオブジェクトを検索、instanceに代入
			if (instance == null) {
				// FindObjectOfType returns the first active object of type T, and an error is
				// logged when none exists.
				instance = (T)FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			} 
			return instance;
		}
	}


	// 以上、シングルトンの作り方

	protected bool CheckInstance()
	{
		if (this == Instance) {
			return true;
		}
		// Destroys the whole GameObject, not only this component.
		Destroy (this.gameObject);
		return false;
	}

	//有効になったときにCheckInstanceにて、インスタンスがあっているかを確認
	public void OnEnable(){
		CheckInstance ();
		Resume ();
	}

	//無効になったときにインスタンスを廃棄
	public void OnDisable(){
		// Clearing the cache makes the next Instance access search the scene again.
		instance = null;
	}

	//破棄されたときにインスタンスを廃棄
	public void OnDestroy(){
		instance = null;
	}
	//復活時にResumeを呼び出す
	public virtual void Resume(){
		//各シングルトンクラスでそれぞれのアクションへ。
	}
}
