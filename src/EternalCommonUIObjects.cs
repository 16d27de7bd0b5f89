/*
 * Keeps the first instance across scene loads. A later copy is destroyed at the end of the frame.
 */
using UnityEngine;

public class EternalCommonUIObjects : MonoBehaviour {
	
	public static GameObject instance = null;
	
	void Awake () {
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = gameObject;
		} else {
			Destroy(gameObject);
		}
	}
}
