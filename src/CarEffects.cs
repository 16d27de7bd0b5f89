/*
 * Runs a timed energy shield that shows the child "Effects/ShieldEffect" object and sets CarHealth
 * invulnerable. A coroutine turns both off after shieldTime seconds, and respawn or restart end
 * the shield at once. Only a player car posts the activation notification.
 */
using UnityEngine;
using System.Collections;

public class CarEffects : MonoBehaviour {
	
	private CarHealth health;
	
	// prototype effects
	private GameObject shieldEffectObject;
	
	public bool isPlayer;
	
	public float shieldTime = 10f;
	
	public string shieldActivatedNotification = "PlayerShieldActivated";
	
	// Use this for initialization
	void Start () {
		health = gameObject.GetComponent<CarHealth>();		
		// The child must sit at exactly this path. Hiding it here means each car starts
		// unshielded.
		shieldEffectObject = transform.FindChild("Effects").FindChild("ShieldEffect").gameObject;
		shieldEffectObject.SetActive(false);		
	}
	
	public void OnRespawn () {
		DeActivateEnergyShield ();
	}
	
	public void OnRestart () {
		DeActivateEnergyShield ();
	}
	
	public void EnergyShieldActivated () {
		ActivateEnergyShield ();
	}
	
	private void ActivateEnergyShield () {
		if (isPlayer) {
			NotificationCenter.DefaultCenter.PostNotification (this, shieldActivatedNotification);
		}
		
		shieldEffectObject.SetActive(true);
		health.invulnerable = true;
		// A repeat activation restarts the timer, so an earlier timer can't end the new shield early.
		StopCoroutine ("TrackShieldTime");
		StartCoroutine ("TrackShieldTime");
	}
	
	/// <summary>
	/// StopCoroutine with a name only stops coroutines started by name, which is why both calls use
	/// the string.
	/// </summary>
	IEnumerator TrackShieldTime () {
		yield return new WaitForSeconds (shieldTime);
		DeActivateEnergyShield();
	}
	private void DeActivateEnergyShield () {
		shieldEffectObject.SetActive(false);
		health.invulnerable = false;
	}
}
