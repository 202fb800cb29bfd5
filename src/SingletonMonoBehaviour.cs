/*
 * Instance finds a scene object of type T on first use and caches it, logging an error and
 * returning null when none exists.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T> {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T) FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			}

			return instance;
		}
	}
}
