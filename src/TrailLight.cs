/*
 * Shows a flickering flare and a trail while player nitro is active. The switching comes from
 * three NotificationCenter names observed in Start, each calling the method of the same name.
 * While the light is on, Update rescales the flare randomly each frame. Start, restart and respawn
 * switch it off.
 */
using UnityEngine;

public class TrailLight : MonoBehaviour {

    public Renderer flare;
    private Transform flareTransform;
    public TrailRenderer trail;
    private bool isActivated = false;
    
	private bool isShuttingDown;
	
	private Vector3 flareInitialScale = Vector3.one;

	// Use this for initialization
    void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroActivated");        
        NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroDeActivated");
        NotificationCenter.DefaultCenter.AddObserver(this, "PlayerNitroAborted");        
		
		flareTransform = flare.gameObject.transform;
		// Kept so the flicker scales from the original size rather than compounding from frame to
		// frame.
		flareInitialScale = flareTransform.localScale;
		TrailLightDeactivate ();
    }
	
	void OnApplicationQuit () {
		// Observers are removed here and the flag is set, so the later OnDestroy does not remove
		// them again.
		isShuttingDown = true;
		RemoveNotificationEventObservers ();
	}
	
	void OnDestroy () {
		if (!isShuttingDown) {
			RemoveNotificationEventObservers ();
		}
	}
	
	private void RemoveNotificationEventObservers () {
		// Skips removal when the notification center object no longer exists.
		if (!NotificationCenter.DefaultCenter) {
			return;
		}
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroActivated");        
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroDeActivated");
		NotificationCenter.DefaultCenter.RemoveObserver(this, "PlayerNitroAborted");	
	
    }

    public void PlayerNitroActivated () {
        TrailLightActivate();
	}
	
	public void PlayerNitroDeActivated () {        
        TrailLightDeactivate();
	}
    
	public void PlayerNitroAborted () {        
        TrailLightDeactivate();
	}
	
	void Update () {
		if (isActivated) {
			// Scales between half and full size: Random.value 0.4 gives 0.7 times the initial
			// scale.
			float flareScale = 0.5f + (Random.value * 0.5f);
			flareTransform.localScale = flareInitialScale * flareScale;
		}
	}
	
	private void TrailLightActivate () {
		isActivated = true;
		flare.enabled = true;
        trail.enabled = true;
	}
	
	private void TrailLightDeactivate () {
		isActivated = false;
		flare.enabled = false;
        trail.enabled = false;
	}
	
	public void OnRestart () {
		TrailLightDeactivate();
	}
	
	public void OnRespawn () {
		TrailLightDeactivate();
	}
}
