/*
 * Coroutine helpers that wait a given number of seconds and then invoke an action with zero, one
 * or two arguments. The file also has a typed wrapper around Object.Instantiate.
 */
using UnityEngine;
using System;
using System.Collections;

public static class MonoBehaviorExtentsion {

	/// <summary>
	///	指定秒数待ってからactionを実行する
	/// </summary>
	public static IEnumerator DelayMethod<T1, T2>(this MonoBehaviour mono, float waitTime, Action<T1, T2> action, T1 t1, T2 t2) {
		// Nothing waits until the returned enumerator is passed to StartCoroutine. The arguments
		// are captured when the method is called, not when the action runs.
		yield return new WaitForSeconds(waitTime);
		action(t1, t2);
	}

	public static IEnumerator DelayMethod<T>(this MonoBehaviour mono, float waitTime, Action<T> action, T t) {
		yield return new WaitForSeconds(waitTime);
		action(t);
	}

	public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, Action action) {
		yield return new WaitForSeconds(waitTime);
		action();
	}

	/// <summary>
	/// 複製を作る (ScorePopup.Create)
	/// </summary>
	public static T Instantiate<T>(this MonoBehaviour mono, T original) where T : UnityEngine.Object {
		// The cast back to T lets callers skip casting the clone.
		return (T)UnityEngine.Object.Instantiate(original);
	}
}
