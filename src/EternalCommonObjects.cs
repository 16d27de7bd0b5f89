/*
 * Keeps the first instance across scene loads and destroys any later copy immediately inside
 * Awake.
 */
using UnityEngine;

public class EternalCommonObjects : MonoBehaviour {
	
	public static GameObject instance = null;
	
	void Awake () {
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = gameObject;
		} else {
			Object.DestroyImmediate(gameObject);
		}
	}
}
