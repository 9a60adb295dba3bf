using UnityEngine;

public class Singleton<T> where T : MonoBehaviour {

	static T instance;

	// The scene's one T, found on first use and again once a scene load has destroyed it.
	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
