// Stand-in for the phone plugin's singleton base: one instance, made on first use, kept across scene loads.
using UnityEngine;

public class Singletone<T> : EventDispatcher where T : MonoBehaviour {
	private static T _instance;

	static Singletone() {
		// the world is emptied by a reset: the next use makes a fresh instance
		Player.Resetting += delegate { _instance = null; };
	}

	public static T instance {
		get {
			if(_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool IsDestroyed {
		get { return _instance == null; }
	}
}
