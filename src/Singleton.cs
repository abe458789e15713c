using UnityEngine;

/// <summary>
/// Base of every manager: Instance is the live object of type T in the scene, found once and kept
/// until that object is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
			}
			return instance;
		}
	}
}
