/*
 * Slows a vehicle for a set time through its fakeSlowDownCoeff, shows ice and pooled snow effects,
 * and lets the player shorten the freeze by tapping. FreezeForSeconds starts it and a coroutine
 * counts the time down. DeactivateEffect then restores speed, returns the effects to ObjectPool
 * and clears isActivated, which turns repeat starts and stops into no-ops.
 */
using UnityEngine;
using System.Collections;

public class FreezeEffect : MonoBehaviour {
	
	private SimpleVehicle vehicle;
	
	public GameObject ice;
	
	public float speedSlowCoeff = 0.25f;
	
	/// <summary>
	/// With a 3 second freeze and 6 touches, each tap removes 0.5 seconds.
	/// </summary>
	public float touchesCount = 6;
	private float timeDropPerTouch;
	
	
	// time left before the vehicle is unfrozen
	
	private float timeLeft;
	
	// effects
	private GameObject freezeEffect;
	
	private GameObject tapEffect;
	
	private ParticleEmitter freezeEmitter;
	
	private ParticleEmitter tapEmitter;
	
	private bool isActivated;
	
	// notifications	
	private string FreezeNotification = "PlayerFrozen";
	private string PlayerUnfrozenNotification = "PlayerUnfrozen";	
	private string FrosenTapNotification = "PlayerFrozenTap";	
	
	void Start () {		
		vehicle = gameObject.GetComponent<SimpleVehicle>();
		if (vehicle == null) {
			Debug.LogError("FreezeEffect: can't find SimpleVehicle");	
		}
	}
	
	// ------------------------------------------------------
	// Activate Effect
	// ------------------------------------------------------
	
	public void FreezeForSeconds (float time) {
		if (isActivated) {				
			return;
		}
		// Dividing here means touchesCount taps clear the whole freeze, whatever its length.
		timeDropPerTouch = time / touchesCount;		
		ActivateEffect (time);
	}
	
	private void ActivateEffect (float time) {
		if (isActivated) {						
			return;
		}
		if (ice != null) {
			ice.SetActive (true);
		}		
		
		if (vehicle.ControlledByPlayer) {
			NotificationCenter.DefaultCenter.PostNotification (this, FreezeNotification);
		}
				
		isActivated = true;
		
		// freeze effect activation
		freezeEffect = ObjectPool.instance.GetObjectForType("SnowTrail", false);		
		if (freezeEffect != null) {			
			// Parenting makes the trail follow the car until deactivation unparents it.
			freezeEffect.transform.parent = transform;				
			freezeEffect.transform.position = transform.position;						

			freezeEmitter = freezeEffect.GetComponent<ParticleEmitter>();
			freezeEmitter.emit = true;
		}
		
		// tap effect acivation
		if (vehicle.ControlledByPlayer) {
			tapEffect = ObjectPool.instance.GetObjectForType("SnowTap", false);
			if (tapEffect != null) {
				tapEffect.transform.position = transform.position;
				tapEffect.transform.parent = transform;
				tapEmitter = tapEffect.GetComponent<ParticleEmitter>();
			}
		}
		
		// DeactivateEffect sets this back to 1.
		vehicle.fakeSlowDownCoeff = speedSlowCoeff;
		
		timeLeft = time;
		StartCoroutine("TrackEffectTime");
		
	}
	
	/// <summary>
	/// Time is checked only every half second, so a 1.2 second freeze lasts 1.5 seconds: 1.2, 0.7,
	/// 0.2, then -0.3 ends it. Taps lower timeLeft between checks.
	/// </summary>
	IEnumerator TrackEffectTime () {
		while (timeLeft > 0) {
			yield return new WaitForSeconds(0.5f);
			timeLeft -= 0.5f;				
		}		
		DeactivateEffect();
	}	
	
	// ----------------------------------------------------
	// Deactivation
	// ----------------------------------------------------
	
	/// <summary>
	/// Called on vehicle respawn
	/// </summary>
	public void OnRespawn () {	
		StopEffect ();
	}
	
	/// <summary>
	/// Called once race was restarted
	/// </summary>
	public void OnRestart () {		
		StopEffect ();
	}
	
	/// <summary>
	/// Stops freeze effect and calls DeactivateEffect - stops all coroutines 
	/// </summary>
	public void StopEffect () {		
		if (!isActivated) {			
			return;
		}
		// If this coroutine were not stopped, it would keep lowering timeLeft alongside the one
		// started by a later freeze.
		StopCoroutine ("TrackEffectTime");
		DeactivateEffect ();
	}
	
	private void DeactivateEffect () {
		if (!isActivated) {			
			return;
		}
		if (ice != null) {
			ice.SetActive (false);
		}
		if (vehicle.ControlledByPlayer) {
			NotificationCenter.DefaultCenter.PostNotification (this, PlayerUnfrozenNotification);
		}
		vehicle.fakeSlowDownCoeff = 1f;
		if (freezeEffect != null) {
			if (freezeEmitter) {
				freezeEmitter.emit = false;				
			}			
			// Unparented before pooling so the pooled object is not moved with this car or
			// destroyed along with it.
			freezeEffect.transform.parent = null;
			freezeEffect.SetActive (false);
			ObjectPool.instance.PoolObject (freezeEffect);
		}		
		if (tapEffect != null) {
			if (tapEmitter) {
				tapEmitter.emit = false;
			}			
			tapEffect.transform.parent = null;
			tapEffect.SetActive (false);
			ObjectPool.instance.PoolObject (tapEffect);
		}
		freezeEmitter = null;
		tapEmitter = null;
		// Cleared last, so the activation guard lets a new freeze begin.
		isActivated = false;
	}
	
	public void Touched () {
		if (!vehicle.ControlledByPlayer) {
			return;
		}
		// Taps after the time runs out do nothing. timeLeft may go negative, and the coroutine
		// treats that as expired at its next check.
		if (timeLeft > 0) {
			NotificationCenter.DefaultCenter.PostNotification (this, FrosenTapNotification);
			timeLeft -= timeDropPerTouch;					
			if (tapEmitter != null) {
				tapEmitter.Emit ();
			}
		}		
	}
	
}
