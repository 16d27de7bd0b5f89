/*
 * Plays the player's sound effects from five AudioSources that it adds to its own GameObject.
 * Notifications drive each sound. The nitro tone uses effectAudio and two coroutines that ramp its
 * pitch up and down. Short effects go through instantEvents. Hazard warnings go through
 * hazardWarning. Mentor lines go through mentor and are dropped while either mentor or
 * hazardWarning is playing, so warnings take priority and nothing is queued. SetupSounds must run
 * before any handler, because every handler uses the sources it creates.
 */
using UnityEngine;
using System.Collections;

public class PlayerSFX: MonoBehaviour {

	public AudioClip nitroStartSound;
	public AudioClip nitroPitchSound;
	public AudioClip nitroAbortSound;
	public AudioClip emptyClipSound;

	public AudioClip mentorAmmoAdded;
	public AudioClip mentorBoostAdded;
	public AudioClip mentorBoostEngaged;
	public AudioClip mentorBoostDepleted;
	public AudioClip mentorRepaired;

	public AudioClip watchOut;
	public AudioClip incomingMissile;
	public AudioClip underFire;
	public AudioClip outOfAmmo;
	public AudioClip shieldActivated;
	public AudioClip frozen;

	public AudioClip playerKilled;

	public AudioClip frozenTapSound;
	public AudioClip unfrozenSound;

	AudioSource	effectAudio;
	AudioSource nitroStartAudio;
	AudioSource	instantEvents;
	AudioSource hazardWarning;
	AudioSource mentor;

	/// <summary>
	/// Pitch 0.5 is the resting floor. Because pitch starts here, a ramp down before any boost ends
	/// at once without touching the sound.
	/// </summary>
	float currentNitroPitch = 0.5f;
	float startNitroPitch = 0.75f;
	float maxNitroPitch = 1.25f;
	/// <summary>
	/// The up ramp adds 0.01 per step, so going from 0.75 to 1.25 takes about 50 steps. The down
	/// ramp subtracts six times that, 0.06, so going from 1.25 back to 0.5 takes 13 steps.
	/// </summary>
	float nitroPitchChangeSpeed = 0.1f;

	bool isShuttingDown;

	void Start(){

		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroActivated");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroDeActivated");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroDepleted");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroAborted");

		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerRespawn");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerRestart");

		NotificationCenter.DefaultCenter.AddObserver(this, "EmptyClip");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerFrozenTap");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerUnfrozen");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerFrozen");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerKilled");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerAmmoAdded");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerBoostAdded");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerRepaired");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerOutOfAmmo");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerRocketTriggered");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerShieldActivated");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerBoostEngaged");
		NotificationCenter.DefaultCenter.AddObserver(this, "TakingGunFire");

		// The sources are built after the observers are added, still inside Start, so they exist
		// before any notification plays a sound.
		SetupSounds();
	}	

	void OnApplicationQuit(){
		isShuttingDown = true;
		RemoveNotificationEventObservers();
	}
	
	void OnDestroy(){
		if(!isShuttingDown){
			RemoveNotificationEventObservers();
		}
	}
		
	void RemoveNotificationEventObservers(){
		
		if(!NotificationCenter.DefaultCenter){
			return;
		}
		
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroActivated");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroDeActivated");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroDepleted");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroAborted");
		
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerRespawn");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerRestart");
		
		NotificationCenter.DefaultCenter.RemoveObserver(this, "EmptyClip");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerFrozenTap");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerUnfrozen");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerFrozen");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerKilled");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerAmmoAdded");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerBoostAdded");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerRepaired");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerOutOfAmmo");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerRocketTriggered");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerShieldActivated");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerBoostEngaged");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "TakingGunFire");
	}

	/// <summary>
	/// A respawn or restart runs the same ramp down as deactivation, so a boost tone does not carry
	/// over into the new life.
	/// </summary>
	public void PlayerRespawn(){
		PlayerNitroDeActivated();
	}

	public void PlayerRestart(){
		PlayerNitroDeActivated();
	}

	void SetupSounds(){

		// effectAudio carries the looping nitro tone and the abort sound. Its 0.25 volume is
		// raised to 0.7 when a boost starts.
		effectAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		effectAudio.loop = true;
		effectAudio.volume = 0.25f;
		effectAudio.playOnAwake = false;

		nitroStartAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		nitroStartAudio.loop = false;
		nitroStartAudio.volume = 1f;
		nitroStartAudio.playOnAwake = false;
		// The start clip is set here once, so PlayerNitroActivated only has to call Play.
		nitroStartAudio.clip = nitroStartSound;

		// Each channel has its own source, so a sound on one channel never cuts off a sound on
		// another. Within one channel, playing a new clip replaces the current one.
		instantEvents = gameObject.AddComponent("AudioSource") as AudioSource;
		instantEvents.loop = false;
		instantEvents.volume = 1f;
		instantEvents.playOnAwake = false;

		mentor = gameObject.AddComponent("AudioSource") as AudioSource;
		mentor.loop = false;
		mentor.volume = 1f;
		mentor.playOnAwake = false;

		hazardWarning = gameObject.AddComponent("AudioSource") as AudioSource;
		hazardWarning.loop = false;
		hazardWarning.volume = 1f;
		hazardWarning.playOnAwake = false;
	}	

	public void PlayerNitroActivated(){

		nitroStartAudio.Play();

		// Each boost restarts the pitch from 0.75, wherever an earlier ramp left it.
		currentNitroPitch = startNitroPitch;
		effectAudio.volume = 0.7f;
		effectAudio.loop = true;
		effectAudio.pitch = startNitroPitch;
		effectAudio.clip = nitroPitchSound;
		effectAudio.Play();
		// A ramp down left from an earlier boost would pull the pitch down and stop the tone.
		StopCoroutine("NitroPitchDown");
		StartCoroutine("NitroPitchUp");
	}

	public void PlayerNitroAborted(){
		// Looping is turned off and pitch reset to 1, so the abort clip plays once at normal speed
		// in place of the raised tone.
		effectAudio.loop = false;
		effectAudio.pitch = 1;
		effectAudio.clip = nitroAbortSound;
		effectAudio.Play();
	}

	public void EmptyClip(){
		// Pitch is reset here because PlayerKilled leaves this source at a random pitch.
		instantEvents.pitch = 1;
		instantEvents.clip = emptyClipSound;
		instantEvents.Play();
	}	
	
	public void PlayerFrozenTap(){
		instantEvents.pitch = 1;
		instantEvents.clip = frozenTapSound;
		instantEvents.Play();
	}

	public void PlayerUnfrozen(){
		instantEvents.pitch = 1;
		instantEvents.clip = unfrozenSound;
		instantEvents.Play();
	}

	public void PlayerKilled(){
		// Random.value lies in 0 to 1, so the pitch lies in 0.9 to 1.1.
		instantEvents.pitch = 0.9f + Random.value * 0.2f;
		instantEvents.clip = playerKilled;
		instantEvents.Play();
	}

	public void PlayerRocketTriggered(){
		WatchOut();
		// The follow-up warning checks isPlaying, so it is dropped if watchOut is still sounding
		// 0.8 s later. It is still scheduled even when WatchOut itself was skipped.
		Invoke ("RocketWarning", 0.8f);
	}

	public void TakingGunFire(){
		WatchOut();
		Invoke ("GunFireWarning", 0.8f);
	}

	void WatchOut(){

		// A warning that is already playing is never cut off; the new one is simply dropped.
		if(hazardWarning.isPlaying){
			return;	
		}

		hazardWarning.clip = watchOut;
		hazardWarning.Play();
	}

	void RocketWarning(){

		if(hazardWarning.isPlaying){
			return;	
		}

		hazardWarning.clip = incomingMissile;
		hazardWarning.Play();
	}

	void GunFireWarning(){
		
		if(hazardWarning.isPlaying){
			return;	
		}

		hazardWarning.clip = underFire;
		hazardWarning.Play();
	}

	public void PlayerFrozen(){
		
		// Both checks make mentor lines yield: they never overlap each other or a hazard warning.
		// A line that is blocked is discarded, not delayed.
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = frozen;
		mentor.Play();
	}

	public void PlayerShieldActivated(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = shieldActivated;
		mentor.Play();
	}

	public void PlayerOutOfAmmo(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = outOfAmmo;
		mentor.Play();
	}

	public void PlayerRepaired(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = mentorRepaired;
		mentor.Play();
	}

	public void PlayerAmmoAdded(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = mentorAmmoAdded;
		mentor.Play();
	}

	public void PlayerBoostAdded(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = mentorBoostAdded;
		mentor.Play();
	}

	public void PlayerBoostEngaged(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = mentorBoostEngaged;
		mentor.Play();
	}

	public void PlayerNitroDepleted(){
		
		if(mentor.isPlaying){
			return;
		}
		
		if(hazardWarning.isPlaying){
			return;
		}

		mentor.clip = mentorBoostDepleted;
		mentor.Play();
	}

	public void PlayerNitroDeActivated(){
		// Stopping the up ramp first keeps the two coroutines from changing the pitch in opposite
		// directions.
		StopCoroutine("NitroPitchUp");
		StartCoroutine("NitroPitchDown");
	}

	IEnumerator NitroPitchUp(){

		// Each step waits at least 0.01 s, so the pitch changes at most once per frame and the
		// ramp's real length depends on frame rate. The loop exits once the pitch reaches 1.25,
		// which can go over by up to one 0.01 step.
		while(currentNitroPitch < maxNitroPitch){
			currentNitroPitch += nitroPitchChangeSpeed * 0.1f;
			effectAudio.pitch = currentNitroPitch;
			yield return new WaitForSeconds(0.01f);
		}	
	}

	IEnumerator NitroPitchDown(){

		while(currentNitroPitch > 0.5f){
			currentNitroPitch -= nitroPitchChangeSpeed * 0.1f * 6;
			effectAudio.pitch = currentNitroPitch;
			
			// The last step can go below 0.5, e.g. 0.53 - 0.06 = 0.47. It is clamped back to the
			// floor and the looping tone is stopped, which also ends the loop.
			if(currentNitroPitch <= 0.5f){
				currentNitroPitch = 0.5f;
				effectAudio.Stop();
			}
			
			yield return new WaitForSeconds(0.01f);
		}	
	}
}
