/*
 * Plays a fade-in and a fade-out alpha tween on each PlayerKilled notification. The observers are
 * removed once, on quit or otherwise on destroy.
 */
using UnityEngine;

public class CrashScreen : MonoBehaviour {

	public TweenAlpha tweenFadeIn;
	public TweenAlpha tweenFadeOut;
	bool isShuttingDown;

	void Start () {
	
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerKilled");
		NotificationCenter.DefaultCenter.AddObserver(this, "GameRestart");

	}

	void OnApplicationQuit()
	{
		isShuttingDown = true;
		RemoveNotificationEventObservers();
	}

	void OnDestroy()
	{
		if(!isShuttingDown)
		{
			RemoveNotificationEventObservers();
		}
	}

	void RemoveNotificationEventObservers()
	{
		if(!NotificationCenter.DefaultCenter)
		{
			return;
		}

		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerKilled");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "GameRestart");
	}

	void PlayerKilled(){

		// Reset before Play(true) restarts each tween from its start, so a later death replays the
		// whole fade.
		tweenFadeIn.Reset();
		tweenFadeIn.Play(true);
		
		tweenFadeOut.Reset();
		tweenFadeOut.Play(true);

	}

}
