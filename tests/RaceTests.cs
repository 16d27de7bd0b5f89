/*
 * Loads the race scene and drives pickups, nitro, freeze, shield, lights, fades, the tutorial
 * countdown, the finish, the wheels, pooled effects, voice lines and notifications through host
 * commands. Timing is checked by waiting just short of a limit and then just past it, so each
 * window pins a duration to about 0.1–0.2 s. State is read from components found by path, and
 * sounds from the printed lines that Run returns.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests : HostTest {

	/// <summary>
	/// Compares by the absolute dot product, so q and -q, which are the same rotation, match:
	/// identity against (0, 0, 0, -1) gives |-1| = 1. A dot of 0.9999 is cos(θ/2), so rotations
	/// about 1.6 degrees apart still pass.
	/// </summary>
	static bool Same (Quaternion a, Quaternion b) { return Math.Abs (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f; }

	[Fact]
	public void ChestPaysOneCoinAndPaysNothingWhileHiddenForFiveSeconds () {
		// Starting at 4 coins: the opponent's entry pays nothing, the player's first pays 1
		// (giving 5), and the second, made while the chest is hidden, pays nothing.
		PlayerPrefs.SetInt ("Coins", 4);
		Run ("load Asphalt2", "enter Chest1 Opponent", "enter Chest1 Player", "enter Chest1 Player");
		Assert.Equal (5, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal ("5", Get<UILabel> ("CoinsLabel").text);
		Assert.False (Find ("Chest1").renderer.enabled);
		// Still hidden 4.9 s after the pickup, then paying again at 5.1 s, so the chest comes back
		// between those two times.
		Run ("wait 4.9");
		Assert.False (Find ("Chest1").renderer.enabled);
		Run ("wait 0.2", "enter Chest1 Player");
		Assert.Equal (6, PlayerPrefs.GetInt ("Coins", 0));
	}

	[Fact]
	public void NitroDrainsAndBlursWhilePressedRefillsAfterAndAutoNitroDrivesTheOthers () {
		Run ("load Asphalt2", "send Player OnNitroPress", "wait 1");
		var nitro = Get<NitroController> ("Player");
		var car = Get<SimpleVehicle> ("Player");
		Assert.InRange (nitro.currentValue, 0.49f, 0.51f);
		Assert.Equal (2.5f, car.dragCoeffMultiplayer);
		Assert.Equal (0.5f, Get<Easyflow> ("Camera").MotionScale);
		Run ("send Player OnNitroRelease", "wait 6");
		Assert.Equal (1f, nitro.currentValue);
		Assert.Equal (1f, car.dragCoeffMultiplayer);
		Assert.Equal (0f, Get<Easyflow> ("Camera").MotionScale);
		// Both cars run auto nitro; the player's slider drops to about 0.5 in 1.5 s, but only the
		// opponent's drag multiplier rises, and the player's stays at 1.
		Run ("call Player NitroController.AutoNitroStart", "call Opponent NitroController.AutoNitroStart", "wait 1.5");
		Assert.InRange (Get<UISlider> ("NitroSlider").sliderValue, 0.49f, 0.51f);
		Assert.InRange (Get<SimpleVehicle> ("Opponent").dragCoeffMultiplayer, 3.4f, 3.5f);
		Assert.Equal (1f, car.dragCoeffMultiplayer);
		// Pressing from about half full for 2.1 s must empty the tank, and an empty tank must
		// switch the drag and the blur back off.
		Run ("send Player OnNitroPress", "wait 2.1");
		Assert.Equal (0f, nitro.currentValue);
		Assert.Equal (1f, car.dragCoeffMultiplayer);
		Assert.Equal (0f, Get<Easyflow> ("Camera").MotionScale);
	}

	[Fact]
	public void FreezeSlowsTheCarUntilTapsBreakIt () {
		// A 6-second freeze slows the car to a quarter, shows the ice and the message, and starts
		// the snow trail.
		string printed = Run ("load Asphalt2", "send Player FreezeForSeconds 6");
		var car = Get<SimpleVehicle> ("Player");
		Assert.True (Find ("Player/Ice").activeSelf);
		Assert.Equal (0.25f, car.fakeSlowDownCoeff);
		Assert.True (Find ("MessageLabel").activeSelf);
		Assert.Contains ("sound frozen on Player", printed);
		GameObject trail = Find ("Player/SnowTrail");
		GameObject tap = Find ("Player/SnowTap");
		Assert.True (trail.GetComponent<ParticleEmitter> ().emit);
		// Each touch adds one tap particle (three touches give 3), and the first one already hides
		// the message.
		printed = Run ("send Player Touched", "send Player Touched", "send Player Touched");
		Assert.Contains ("sound frozenTapSound", printed);
		Assert.False (Find ("MessageLabel").activeSelf);
		Assert.Equal (3, tap.GetComponent<ParticleEmitter> ().particleCount);
		// After the three touches the freeze ends between 2.9 and 3.1 s, well before its 6 seconds
		// run out.
		Run ("wait 2.9");
		Assert.True (Find ("Player/Ice").activeSelf);
		printed = Run ("wait 0.2");
		Assert.False (Find ("Player/Ice").activeSelf);
		Assert.Equal (1f, car.fakeSlowDownCoeff);
		Assert.Contains ("sound unfrozenSound", printed);
		Assert.Equal ("ObjectPool", trail.transform.parent.name);
		Assert.False (trail.activeSelf || tap.activeSelf || trail.GetComponent<ParticleEmitter> ().emit);
		// Both effects go back under the pool, inactive and not emitting, and the pool hands the
		// same trail object out again.
		Assert.Same (trail, ObjectPool.instance.GetObjectForType ("SnowTrail", true));
	}

	[Fact]
	public void FreezeIgnoresARepeatAndRespawnEndsIt () {
		// A second freeze sent while frozen is ignored: the first one's single second ends the ice
		// by 1.1 s.
		Run ("load Asphalt2", "send Player FreezeForSeconds 1", "send Player FreezeForSeconds 6", "wait 1.1");
		Assert.False (Find ("Player/Ice").activeSelf);
		// A respawn must end a fresh freeze at once and also restore the speed factor.
		Run ("send Player FreezeForSeconds 6", "send Player OnRespawn");
		Assert.False (Find ("Player/Ice").activeSelf);
		Assert.Equal (1f, Get<SimpleVehicle> ("Player").fakeSlowDownCoeff);
	}

	[Fact]
	public void FrozenMessageOfASecondFreezeKeepsItsFullTime () {
		// The first freeze is over by 1.5 s; the second freeze's message must still be up 1 s
		// later and gone by 2.1 s.
		Run ("load Asphalt2", "send Player FreezeForSeconds 1", "wait 1.5", "send Player FreezeForSeconds 6", "wait 1");
		Assert.True (Find ("MessageLabel").activeSelf);
		Run ("wait 1.1");
		Assert.False (Find ("MessageLabel").activeSelf);
	}

	[Fact]
	public void ShieldProtectsForItsWholeTimeAndPulses () {
		string printed = Run ("load Asphalt2", "send Player EnergyShieldActivated", "wait 0.5");
		var health = Get<CarHealth> ("Player");
		Material shield = Find ("ShieldEffect").renderer.material;
		Assert.True (Find ("ShieldEffect").activeSelf && health.invulnerable);
		Assert.Contains ("sound shieldActivated", printed);
		float strength = shield.GetFloat ("_Strength");
		Run ("wait 0.1");
		// The shader strength changes within 0.1 s and stays between 0.5 and 2.5, which is the
		// pulse.
		Assert.NotEqual (strength, shield.GetFloat ("_Strength"));
		Assert.InRange (shield.GetFloat ("_Strength"), 0.5f, 2.5f);
		// Reactivated at 5.5 s, still on 5 s after that and off 10.1 s after it, so a repeat
		// activation renews the time.
		Run ("wait 5", "send Player EnergyShieldActivated", "wait 5");
		Assert.True (health.invulnerable);
		Run ("wait 5.1");
		Assert.False (Find ("ShieldEffect").activeSelf || health.invulnerable);
		// Respawn and restart each end a running shield.
		Run ("send Player EnergyShieldActivated", "send Player OnRespawn");
		Assert.False (health.invulnerable);
		Run ("send Player EnergyShieldActivated", "send Player OnRestart");
		Assert.False (health.invulnerable);
	}

	[Fact]
	public void TrailLightShinesAndFlickersWhileNitroIsOn () {
		Run ("load Asphalt2");
		Renderer flare = Find ("Flare").renderer;
		Renderer trail = Find ("TrailLight").renderer;
		Assert.False (flare.enabled || trail.enabled);
		// One 0.02 s wait after the activation lets a frame switch both renderers on.
		Run ("post PlayerNitroActivated", "wait 0.02");
		Assert.True (flare.enabled && trail.enabled);
		float scale = flare.transform.localScale.x;
		Run ("wait 0.02");
		// The flare's scale differs from one frame to the next and stays between 0.5 and 1, which
		// is the flicker.
		Assert.NotEqual (scale, flare.transform.localScale.x);
		Assert.InRange (flare.transform.localScale.x, 0.5f, 1f);
		Run ("post PlayerNitroDeActivated");
		Assert.False (flare.enabled || trail.enabled);
		// Abort, respawn and restart must each put the flare out, just as deactivation does.
		Run ("post PlayerNitroActivated", "post PlayerNitroAborted");
		Assert.False (flare.enabled);
		Run ("post PlayerNitroActivated", "send TrailLight OnRespawn");
		Assert.False (flare.enabled);
		Run ("post PlayerNitroActivated", "send TrailLight OnRestart");
		Assert.False (flare.enabled);
	}

	[Fact]
	public void DeathReplaysBothFadesFromTheStart () {
		// After 1.1 s the fade-in is fully opaque and the fade-out fully clear, so both finish
		// within that time.
		Run ("load Asphalt2", "post PlayerKilled", "wait 1.1");
		var fadeIn = Get<TweenAlpha> ("FadeIn");
		Assert.Equal (1f, fadeIn.alpha);
		Assert.Equal (0f, Get<TweenAlpha> ("FadeOut").alpha);
		// Half a second after a second kill both fades sit near 0.5, which only holds if each
		// restarts from its start value rather than staying at its end.
		Run ("post PlayerKilled", "wait 0.5");
		Assert.InRange (fadeIn.alpha, 0.4f, 0.6f);
		Assert.InRange (Get<TweenAlpha> ("FadeOut").alpha, 0.4f, 0.6f);
	}

	[Fact]
	public void TutorialShowsOnTheFirstRaceOnlyThenTheCountdownStartsTheRace () {
		Run ("load Asphalt2");
		Assert.True (Find ("Tutorial").activeSelf);
		// On the first page neither Previous nor Quit is shown.
		Assert.False (Find ("Tutorial/Previous").activeSelf || Find ("Tutorial/Quit").activeSelf);
		Run ("tap Tutorial/Next", "tap Tutorial/Next");
		Assert.True (Find ("Tutorial/Page3").activeSelf && Find ("Tutorial/Quit").activeSelf && Find ("Tutorial/Previous").activeSelf);
		Assert.False (Find ("Tutorial/Page2").activeSelf || Find ("Tutorial/Next").activeSelf);
		Run ("tap Tutorial/Previous");
		Assert.True (Find ("Tutorial/Page2").activeSelf && Find ("Tutorial/Next").activeSelf);
		Assert.False (Find ("Tutorial/Quit").activeSelf);
		// Sent straight to the tutorial, the handler advances past the last page; the race UI then
		// appears between 2.9 and 3.1 s, the length of the countdown.
		Run ("send Tutorial NextButtonPressed", "send Tutorial NextButtonPressed", "wait 2.9");
		Assert.False (Find ("Tutorial").activeSelf || Find ("RaceUI").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("RaceUI").activeSelf);
		// Reloading the race must skip the tutorial and go straight into a countdown that logs 3
		// and shows the race UI within 3.1 s.
		string printed = Run ("tap HideResultScreen", "tap ShowResultScreen", "load Asphalt2");
		Assert.False (Find ("Tutorial").activeSelf);
		Assert.Contains ("log: 3", printed);
		Run ("wait 3.1");
		Assert.True (Find ("RaceUI").activeSelf);
	}

	[Fact]
	public void PlayersCarCrossingTheFinishShowsTheResults () {
		// Only the player's car may trigger the results; the opponent's crossing changes nothing.
		Run ("load Asphalt2", "enter Finish Opponent");
		Assert.False (Find ("Results").activeSelf);
		string printed = Run ("enter Finish Player");
		Assert.True (Find ("Results").activeSelf);
		Assert.Contains ("shows an interstitial", printed);
		// With the receiver field set to null through the host, crossing logs an error and shows
		// no results.
		Run ("tap HideResultScreen", "set Finish FinishCollider.finishMessageReceiver null");
		Assert.Contains ("error: There is no finish message receiver", Run ("enter Finish Player"));
		Assert.False (Find ("Results").activeSelf);
	}

	[Fact]
	public void WheelsFollowTheirCollidersAndSmokeWhileSliding () {
		// The right collider is given a raised centre, 100 rpm (600 degrees a second), a 30-degree
		// steer and a sideways slip of 4; 0.2 s later the wheel's pose is checked.
		Run ("load Asphalt2", "set ColliderRight WheelCollider.center 0,0.5,0", "set ColliderRight WheelCollider.rpm 100",
			"set ColliderRight WheelCollider.steerAngle 30", "set ColliderRight WheelCollider.sidewaysSlip 4", "wait 0.2");
		Transform wheel = Find ("WheelRight").transform;
		Assert.Equal ("(1, 0.5, 1)", wheel.position.ToString ());
		// The wheel's rotation must match a 108-degree roll about X combined with the 30-degree
		// steer about Y.
		Assert.True (Same (Quaternion.Euler (108, 30, 0), wheel.rotation));
		Assert.Equal (4f, Get<SimpleVehicle> ("Player").skidParam);
		var smoke = Get<ParticleEmitter> ("SmokeRight");
		// A slip of 4 is copied into skidParam and gives 2 smoke particles in 0.2 s; dropping the
		// slip to 1 adds none.
		Assert.Equal (2, smoke.particleCount);
		Run ("set ColliderRight WheelCollider.sidewaysSlip 1", "wait 0.2");
		Assert.Equal (2, smoke.particleCount);
		Transform tyre = Find ("SpareTyre").transform;
		Quaternion before = tyre.rotation;
		Run ("wait 0.02");
		// Multiplying on the right applies the 20 degrees about the tyre's own X axis, so every
		// 0.02 s wait turns it 20 degrees in local space.
		Assert.True (Same (before * Quaternion.Euler (20, 0, 0), tyre.rotation));
	}

	[Fact]
	public void PooledEffectPlaysThenGoesBackToThePool () {
		// Taking the effect with false activates it, emits one particle and plays the respawn
		// sound on it.
		string printed = Run ("call CommonObjects/ObjectPool ObjectPool.GetObjectForType RespawnEffect false");
		GameObject effect = GameObject.Find ("RespawnEffect");
		Assert.Equal (1, effect.GetComponent<ParticleEmitter> ().particleCount);
		Assert.Contains ("sound respawn on RespawnEffect", printed);
		// The effect stays active 1.4 s in and is pooled by 1.6 s, with its particles cleared.
		Run ("wait 1.4");
		Assert.True (effect.activeSelf);
		Run ("wait 0.2");
		Assert.False (effect.activeSelf);
		Assert.Equal (0, effect.GetComponent<ParticleEmitter> ().particleCount);
		Assert.Same (effect, ObjectPool.instance.GetObjectForType ("RespawnEffect", true));
		// The pool held only that one effect, so a second take with true gives null.
		Assert.Null (ObjectPool.instance.GetObjectForType ("RespawnEffect", true));
		effect.GetComponent<PooledEffect> ().poolAfterComplete = false;
		Run ("wait 1.6");
		// With pooling turned off, the next cycle destroys the effect instead, and the Unity-style
		// bool of a destroyed object is false.
		Assert.False (effect);
	}

	[Fact]
	public void LightsFaceTheCameraAndTheFlashBlinks () {
		Run ("load Asphalt2", "wait 0.3");
		// The Euler strings come from the stub's Quaternion.ToString and are rounded to three
		// decimals.
		Assert.Equal ("(0, 270, 0)", Find ("Billboard").transform.rotation.ToString ());
		Assert.Equal ("(0, 180, 0)", Find ("SignalLight").transform.rotation.ToString ());
		Assert.True (Find ("Flash").renderer.enabled);
		Run ("set Camera Transform.position 0,5,60", "wait 0.2");
		Assert.Equal ("(0, 0, 0)", Find ("SignalLight").transform.rotation.ToString ());
		// 351.87 is -8.13 degrees, the yaw whose tangent is -1/7, so the billboard must face one
		// unit to the side for every seven ahead.
		Assert.Equal ("(0, 351.87, 0)", Find ("Billboard").transform.rotation.ToString ());
		// The flash is on at 0.3 s, off at 0.5 s and on again at 0.7 s, which is its blink.
		Assert.False (Find ("Flash").renderer.enabled);
		Run ("wait 0.2");
		Assert.True (Find ("Flash").renderer.enabled);
	}

	[Fact]
	public void NitroToneRampsUpThenDownAndStopsAndANewBoostKeepsIt () {
		Run ("load Asphalt2", "post PlayerNitroActivated", "wait 1.1");
		AudioSource tone = Get<AudioSource> ("Player");
		// About a second after activation the tone is playing and has ramped up to a pitch of at
		// least 1.25.
		Assert.True (tone.isPlaying && tone.pitch >= 1.25f);
		Run ("post PlayerNitroDeActivated", "wait 0.1");
		// A tenth of a second after release the pitch is falling through 0.6–1.2; by 0.3 s it has
		// stopped, with the pitch at 0.4–0.5.
		Assert.InRange (tone.pitch, 0.6f, 1.2f);
		Run ("wait 0.2");
		Assert.False (tone.isPlaying);
		Assert.InRange (tone.pitch, 0.4f, 0.5f);
		// A new boost sent 0.04 s after a release must bring the tone back to a full ramp, with no
		// leftover stop cutting it off.
		Run ("post PlayerNitroActivated", "wait 0.1", "post PlayerNitroDeActivated", "wait 0.04", "post PlayerNitroActivated", "wait 1.1");
		Assert.True (tone.isPlaying && tone.pitch >= 1.25f);
	}

	[Fact]
	public void MentorLinesWaitForSilenceAndHazardWarningsFollowTheGenericOne () {
		Run ("load Asphalt2");
		string printed = Run ("post PlayerAmmoAdded", "post PlayerRepaired");
		Assert.Contains ("sound mentorAmmoAdded on Player", printed);
		// A second mentor line sent while the first still plays is not heard in the same run.
		Assert.DoesNotContain ("mentorRepaired", printed);
		Assert.Contains ("sound mentorRepaired", Run ("wait 0.6", "post PlayerRepaired"));
		// The generic warning plays first; neither underFire nor the boost line is heard within
		// 0.7 s, and underFire follows by 0.9 s.
		printed = Run ("wait 0.6", "post TakingGunFire", "post PlayerBoostAdded", "wait 0.7");
		Assert.Contains ("sound watchOut", printed);
		Assert.DoesNotContain ("underFire", printed);
		Assert.DoesNotContain ("mentorBoostAdded", printed);
		Assert.Contains ("sound underFire", Run ("wait 0.2"));
		// These three sounds are all printed in one run, so none of them waits for a mentor line
		// to finish.
		printed = Run ("post EmptyClip", "post PlayerNitroAborted", "post PlayerKilled");
		Assert.Contains ("sound emptyClipSound", printed);
		Assert.Contains ("sound nitroAbortSound", printed);
		Assert.Contains ("sound playerKilled", printed);
	}

	[Fact]
	public void NotificationsReachEachLiveObserversObjectOnceUntilRemoved () {
		Run ("load Asphalt2");
		NotificationCenter.DefaultCenter.AddObserver (Get<PlayerSFX> ("Player"), "PlayerKilled");
		NotificationCenter.DefaultCenter.AddObserver (Get<CarHealth> ("Player"), "PlayerKilled");
		// Two observers on the same Player object get a single delivery, so exactly one
		// playerKilled line is printed.
		Assert.Single (Run ("post PlayerKilled").Split ('\n'), line => line.StartsWith ("sound playerKilled"));
		// Removing the messages observer must stop the frozen message from showing.
		NotificationCenter.DefaultCenter.RemoveObserver (Get<GameMessages> ("Messages"), "PlayerFrozen");
		Run ("post PlayerFrozen");
		Assert.False (Find ("MessageLabel").activeSelf);
		// After the store scene loads, posts reach none of the race's observers, so no sound is
		// printed.
		Run ("load Store");
		Assert.DoesNotContain ("sound", Run ("post PlayerKilled", "post PlayerNitroActivated"));
	}
}
