using UnityEngine;
using System.Collections;

/// <summary>
/// This class is designed to handle the in-game signal lights.  This includes
/// the rotating flashy ones, and the popup more realistic glare effects.
/// This class will flicker the light (and optionally rotate), as well as
/// keep the light's camera-facing plane directed towards the camera
/// </summary>
public class SignalLight : MonoBehaviour {
	
	
	private Transform targetTransform;
	
	/// <summary>
	/// The flash object which will be shown or hidden
	/// </summary>
	public Renderer flashRenderer;
	
	/// <summary>
	/// The delay before we start blinking.  Use a value beyond 0 to clearly identify
	/// that the light is the player and opponent's signal, or leave at 0 for other
	/// lights blinking.
	/// </summary>
	public float delay = 0.2f; 
	
	/// <summary>
	/// The blink period.
	/// </summary>
	public float blinkPeriod = 0.2f;
	
	// Use this for initialization
	void Start () {
		// The camera is read once, so a main camera created or swapped later is not followed.
		targetTransform = Camera.mainCamera.transform;
		StartCoroutine("Blink");
	}
	
	void LateUpdate () {
		// Runs in LateUpdate so the flash faces the camera after it has moved this frame.
		transform.LookAt(targetTransform, Vector3.up);
	}
	
	IEnumerator Blink () {
		yield return new WaitForSeconds(delay);		
		// Blinks until the object is disabled or destroyed; each full cycle lasts twice
		// blinkPeriod.
		while(true)
		{
			flashRenderer.enabled = true;
			yield return new WaitForSeconds(blinkPeriod);
			flashRenderer.enabled = false;		
			yield return new WaitForSeconds(blinkPeriod);
		}
	}
	
	
}
