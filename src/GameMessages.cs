/*
 * Shows a frozen-car message label when the player is frozen and hides it after messageShowingTime
 * seconds, or sooner on a tap, an unfreeze or a restart. Observers are added in Start and removed
 * once: on quit, which sets isShuttingDown, or otherwise on destroy.
 */
using UnityEngine;

public class GameMessages : MonoBehaviour {

	public UILabel messageLabel;
	public string FrozenMessage = "Your Car Has Been Frozen. Tap Quickly to Break";
	public float messageShowingTime = 2.0f;

	bool isShuttingDown;

	void Start () {
	
		// The label is hidden first, so it stays off until a PlayerFrozen notification arrives.
		HideLabel();
	
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerFrozen");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerFrozenTap");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerUnfrozen");
		NotificationCenter.DefaultCenter.AddObserver(this, "GameRestart");
		NotificationCenter.DefaultCenter.AddObserver(this, "PlayerRespawn");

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
		// Returns early when the notification center is no longer there, so removal during
		// teardown does nothing.
		if(!NotificationCenter.DefaultCenter)
		{
			return;
		}
		
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerFrozen");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerFrozenTap");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerUnfrozen");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "GameRestart");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerRespawn");
	}

	/// <summary>
	/// Handlers are public and share the names of the notifications they were registered for.
	/// </summary>
	public void PlayerFrozen(){
		ShowLabel();
	}

	public void PlayerFrozenTap(){
		HideLabel();
	}

	public void PlayerUnfrozen(){
		HideLabel();
	}

	public void GameRestart(){
		HideLabel();
	}

	void ShowLabel(){
		NGUITools.SetActive(messageLabel.gameObject, true);
		// A hide pending from an earlier freeze is cancelled, so it can't cut this one short.
		CancelInvoke("HideLabel");
		// With the default 2.0, a freeze at time t hides the label at t+2 unless a tap or an
		// unfreeze hides it earlier.
		Invoke("HideLabel", messageShowingTime);
	}

	void HideLabel(){
		NGUITools.SetActive(messageLabel.gameObject, false);
	}
}
