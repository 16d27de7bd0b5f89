using UnityEngine;

public class EternalObject : MonoBehaviour {
	
	private static GameObject singleObject;
	
	void Awake () {
		if (singleObject == null) {
			singleObject = GameObject.Find (gameObject.name);
		}
		
		// The first copy is kept across scene loads; later copies are destroyed.
		if (singleObject == gameObject) {
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
