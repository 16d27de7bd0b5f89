using System.Timers;
using UnityEngine;

/// <summary>
/// Game screens controller.
/// </summary>
public class GameScreensController : MonoBehaviour
{
	/// <summary>
	/// Ads
	/// </summary>
	public MyAds Ads;

	/// <summary>
	/// The game camera.
	/// </summary>
	Camera gameCamera;
	
	/// <summary>
	/// The game UI camera.
	/// </summary>
	public Camera gameUICamera;
	
	/// <summary>
	/// The menu camera.
	/// </summary>
	public Camera menuCamera;

	/// <summary>
	/// The setting GO.
	/// </summary>
	public GameObject settingGO;
	
	/// <summary>
	/// The results GO.
	/// </summary>
	public GameObject resultsGO;
	
	/// <summary>
	/// The store GO.
	/// </summary>
	public GameObject storeGO;
	
	/// <summary>
	/// The store coins warning window GO.
	/// </summary>
	public GameObject storeCoinsWarningWindowGO;
	
	/// <summary>
	/// The coins window GO.
	/// </summary>
	public GameObject coinsWindowGO;
	
	/// <summary>
	/// The main menu GO.
	/// </summary>
	public GameObject mainMenuGO;
	
	/// <summary>
	/// The god mode screen GO.
	/// </summary>
	public GameObject godModeScreenGO;
	
	/// <summary>
	/// The pause screen GO.
	/// </summary>
	public GameObject pauseScreenGO;

	/// <summary>
	/// The loading screen GO.
	/// </summary>
	public GameObject loadingScreenGO;
	
	/// <summary>
	/// The game UIGO.
	/// </summary>
	public GameObject gameUIGO;

	/// <summary>
	/// The tutor GO.
	/// </summary>
	public GameObject tutorGO;

	/// <summary>
	/// The naming GO.
	/// </summary>
	public GameObject namingGO;

	/// <summary>
	/// The fade GO.
	/// </summary>
	public GameObject fadeGO;
	
	/// <summary>
	/// The black out GO.
	/// </summary>
	public GameObject blackOutGO;

	/// <summary>
	/// The loading info label.
	/// </summary>
	public UILabel LoadingT;

    private bool isShuttingDown;

	void Awake()
	{
	}
	
	void Start ()
	{
		// register events
		NotificationCenter.DefaultCenter.AddObserver(this, "LevelLoaded");
		// These names must match the RemoveObserver list below, or a stale observer stays
		// registered after destroy.
		NotificationCenter.DefaultCenter.AddObserver(this, "ShowWaitingScreen");
		NotificationCenter.DefaultCenter.AddObserver(this, "HideWaitingScreen");
		NotificationCenter.DefaultCenter.AddObserver(this, "ShowWaitingIndicator");
		NotificationCenter.DefaultCenter.AddObserver(this, "HideWaitingIndicator");
	}

	private void OpenStore()
	{
		// Set before the load so the label reads LOADING while the scene switches.
		LoadingT.text = "LOADING";
		Application.LoadLevel("Store");
	}

    /// <summary>
    /// Raises the application quit event. We need to make sure to unregister events, otherwise
    /// we might get warnings from Unity about objects being destroyed
    /// </summary>
    private void OnApplicationQuit()
    {
        // Flag first so the OnDestroy that follows quitting skips a second removal; observers are
        // removed only once here.
        this.isShuttingDown = true;
        this.RemoveNotificationEventObservers();
    }
	
	/// <summary>
	/// Raises the destroy event. We need to make sure to unregister events, otherwise
    /// we might get warnings from Unity about objects being destroyed
	/// </summary>
	void OnDestroy()
	{
        // Only unregister on a plain destroy, such as a scene change; on quit it already happened.
        if (!this.isShuttingDown)
        {
            this.RemoveNotificationEventObservers();    
        }
	}

	void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
	}


    /// <summary>
    /// Removes the notification event observers.
    /// This helps in reusing this object and for preventing Unity
    /// from raising warnings about destroying objects which have observers registered
    /// </summary>
    private void RemoveNotificationEventObservers()
    {
        // The notification center may be destroyed before this object during teardown; a destroyed
        // Unity object tests as false.
        if (!NotificationCenter.DefaultCenter)
        {
            return;
        }

        NotificationCenter.DefaultCenter.RemoveObserver(this, "LevelLoaded");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "ShowWaitingScreen");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "HideWaitingScreen");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "ShowWaitingIndicator");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "HideWaitingIndicator");
    }

	public void ShowNamingScreen()
	{
        Debug.LogWarning("ShowNamingScreen");
        NGUITools.SetActive(this.namingGO, true);
        // DontRequireReceiver avoids an error if nothing on namingGO handles Activate.
        this.namingGO.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
	}
	
	public void HideNamingScreen()
	{
        NGUITools.SetActive(this.namingGO, false);
	}

	public void MainMenuSceneLoaded()
	{
	}
	
	/// <summary>
	/// Enables the fade screen transparency.
	/// </summary>
	void EnableFadeScreenTransparent()
	{
		if (fadeGO != null) 
		{
			NGUITools.SetActive(fadeGO, true);
			TweenAlpha alphaTween = fadeGO.GetComponent <TweenAlpha> ();
			// The tween is disabled so the fade screen stays as it is instead of animating.
			alphaTween.enabled = false;
		}
	}
	
	/// <summary>
	///	Disables the fade screen
	/// </summary>
	void DisableFadeScreen()
	{
		if (fadeGO != null) 
		{
			NGUITools.SetActive(fadeGO, false);
		}
	}

	public void ShowWaitingScreen()
	{
		NGUITools.SetActive(blackOutGO, true);
	}

	public void HideWaitingScreen()
	{
		NGUITools.SetActive(blackOutGO, false);
	}

	public void ShowWaitingIndicator()
	{
		
	}

	public void HideWaitingIndicator()
	{
		
	}



	public void LevelLoaded()
	{
		// Found by name after each level load; if no "Camera" exists, gameCamera keeps its
		// previous value.
		GameObject cameraObject = GameObject.Find("Camera");
		if (cameraObject != null)
		{
			gameCamera = cameraObject.GetComponent<Camera>();
		}
	}

	public delegate void playButtonEventHandler ();
	public event playButtonEventHandler playButtonPressed;

	public void MMPlayButtonPressed()
	{
		// The event is null when nobody has subscribed.
		if (playButtonPressed != null)
			playButtonPressed ();
	}
	
	public void ShowLoadingScreen()
	{
	}

	public void HideLoadingScreen()
	{
	}

	public void SwitchOnGameScreen()
	{
	}

	public void ShowPauseWindow()
	{	
        // The ad is requested before the pause window becomes active.
        this.Ads.Interstitials();
		NGUITools.SetActive(pauseScreenGO, true);
	}

	public void HidePauseWindow()
	{
		NGUITools.SetActive(pauseScreenGO, false);
	}
	
	public void ShowMenu()
	{
		EnableMenuCamera();
		ShowOptionsScreen ();
	}

	public void HideMenu()
	{
		DisableMenuCamera();
		HideOptionsScreen();
	}

	public void ShowTutorial()
	{
		tutorGO.SetActive (true);
	}
	
	public void HideTutorial()
	{
		tutorGO.SetActive (false);
	}

	private void EnableMenuCamera()
	{
		// Menu mode freezes gameplay; DisableMenuCamera puts the time scale back to 1.
		Time.timeScale = 0;
		gameUICamera.enabled = false;
		menuCamera.enabled = true;
	}

	private void DisableMenuCamera()
	{
		Time.timeScale = 1;
		gameUICamera.enabled = true;
		menuCamera.enabled = false;
	}

	public void ShowOtionsPressed()
	{
		ShowOptionsScreen ();
	}

	public void CloseOptionsScreenPressed()
	{
		HideOptionsScreen();
	}
	
	public void ShowOptionsScreen()
	{
		// Only activates the settings screen when it is not already active.
		if(!NGUITools.GetActive (settingGO))
		{
			settingGO.SetActive (true);
		}
	}

	public void HideOptionsScreen()
	{
		settingGO.SetActive (false);
	}

	// result screen
	public void ShowResultScreen()
	{
        this.Ads.Interstitials();
		resultsGO.SetActive (true);
		// Results replace the race HUD; ShowRaceUI turns it back on.
		gameUIGO.SetActive(false);
	}
	
	public void HideResultScreen()
	{
		// Closing results also resumes time and swaps back to the game UI camera.
		DisableMenuCamera ();
		resultsGO.SetActive (false);
	}

	public void ShowRaceUI()
	{
		gameUIGO.SetActive(true);
	}
}
