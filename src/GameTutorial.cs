/*
 * Decides, once each scene transition has finished, whether to show the tutorial or go straight to
 * the countdown. A PlayerPrefs flag that defaults to 1 marks the first run. When TutorialScreen's
 * quit button is pressed, the tutorial is hidden and the countdown starts.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour {

	public GameScreensController gameScreens;
	public GameFlowController gameController;
	
	bool isFirstTimeTutorRun;
	
	bool isShuttingDown;
	
	/// <summary>
	/// Registration happens in OnEnable, so the observer is added each time the component is
	/// enabled.
	/// </summary>
	void OnEnable (){
		NotificationCenter.DefaultCenter.AddObserver(this, "ScenesTransactionFinished");	
	}
	
	void OnApplicationQuit(){
		isShuttingDown = true;
		RemoveNotificationEventObservers();
	}
	
	void OnDestroy(){
		if (!isShuttingDown) {
			RemoveNotificationEventObservers();
		}
	}
	
	void RemoveNotificationEventObservers(){
		
		if(!NotificationCenter.DefaultCenter){
			return;
		}
		
		NotificationCenter.DefaultCenter.RemoveObserver(this, "ScenesTransactionFinished");

	}
	
	public void ScenesTransactionFinished(){			
		CheckFirstTimeTutorRun();
	}
	
	void CheckFirstTimeTutorRun(){
		
		// A missing key reads as 1, so a fresh install counts as a first run.
		int firstTimeTutorRun = PlayerPrefs.GetInt("FirstTimeTutorRun", 1);
		
		if(firstTimeTutorRun == 1){
		
			isFirstTimeTutorRun = true;
			
			// The flag is cleared before the tutorial is shown, so later transitions skip it even
			// if this run is quit early.
			PlayerPrefs.SetInt("FirstTimeTutorRun", 0);
			
			gameScreens.ShowTutorial();
		}else {
		
			isFirstTimeTutorRun = false;
			gameScreens.HideTutorial();
			// On later runs the countdown starts right away, with no tutorial step in between.
			gameController.StartCountDown();			
		}
		
	}	

	/// <summary>
	/// Ends the tutorial path the same way as a non-first run: hide, then count down.
	/// </summary>
	public void TutorQuitButtonPressed(){
		gameScreens.HideTutorial();
		gameController.StartCountDown();
	}
	
}
