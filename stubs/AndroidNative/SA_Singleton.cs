// Stand-in for Android Native's SA_Singleton<T>: the one T of the game, made on first use on a kept GameObject.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = Object.FindObjectOfType<T>();
				if (_instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(obj);
					_instance = obj.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static T instance {
		get {
			return Instance;
		}
	}
}
