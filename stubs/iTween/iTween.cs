// Stand-in for the iTween animation library: ScaleTo moves an object's local scale to "scale" over
// "time" seconds with the easeOutCubic curve, the only one the game names. Not iTween's code.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutCubic }

	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["scale"];
		tween.time = (float)args["time"];
	}

	void Update () {
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp01 (elapsed / time) - 1;
		transform.localScale = from + (to - from) * (p * p * p + 1);
		if (p == 0) {
			Destroy (this);
		}
	}
}
