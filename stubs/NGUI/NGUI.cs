// Stand-in for the NGUI interface library: a label's text, a slider's value, showing and hiding,
// an alpha tween and a button that sends a message. Not NGUI's code.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	public float sliderValue = 1;
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) { go.SetActive (state); }
	public static bool GetActive (GameObject go) { return go && go.activeInHierarchy; }
}

// Moves alpha from "from" to "to" over duration seconds while enabled.
public class TweenAlpha : MonoBehaviour {
	public float from = 1;
	public float to = 1;
	public float duration = 1;
	public float alpha = 1;
	float factor;
	bool forward = true;

	public void Reset () {
		factor = forward ? 0 : 1;
		alpha = Mathf.Lerp (from, to, factor);
	}

	public void Play (bool forward) {
		this.forward = forward;
		enabled = true;
	}

	void Update () {
		factor = Mathf.Clamp01 (factor + (forward ? Time.deltaTime : -Time.deltaTime) / duration);
		alpha = Mathf.Lerp (from, to, factor);
		if (factor == (forward ? 1 : 0)) {
			enabled = false;
		}
	}
}

// A click sends functionName to target (this object when there is none), with this button's
// object as the value.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		(target ? target : gameObject).SendMessage (functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
