/*
 * The first instance survives scene loads, and any later copy is destroyed.
 */
using UnityEngine;

public class EternalMusicSource : MonoBehaviour {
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
