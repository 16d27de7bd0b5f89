/*
 * Steps through tutorial screens with previous, next and quit buttons. At the last screen, next is
 * hidden and quit is shown. Any way of quitting sends TutorQuitButtonPressed to eventsReceiver,
 * where GameTutorial handles it. The code assumes screen 0 is shown at the start and the previous
 * button is hidden.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {

	public GameObject eventsReceiver;
	public GameObject[] screens;
	public int currentScreenNumber = 0;
	public GameObject prevButton;
	public GameObject nextButton;
	public GameObject quitButton;

	public void NextButtonPressed(){
		// On the last screen, pressing next quits, so the tutorial can end even while the next
		// button is still shown.
		if(currentScreenNumber < screens.Length - 1){
			NextScreen();
		} else {
			QuitButtonPressed();
		}
	}

	public void PreviousButtonPressed(){
		if(currentScreenNumber > 0){
			PreviousScreen();
		}
	}

	public void QuitButtonPressed(){
		// SendMessage calls a method with this name on the components of eventsReceiver.
		eventsReceiver.SendMessage("TutorQuitButtonPressed");
	}

	void NextScreen(){

		if(currentScreenNumber < screens.Length - 1){

			NGUITools.SetActive(screens[currentScreenNumber], false);
			
			// With 3 screens, going from 1 to 2 reaches Length-1, so next is hidden and quit is
			// shown.
			currentScreenNumber ++;
			
			NGUITools.SetActive(screens[currentScreenNumber], true);
			
			if(currentScreenNumber >= screens.Length - 1){
			
				NGUITools.SetActive(nextButton, false);
				NGUITools.SetActive(quitButton, true);
			}
			
			// After any forward step the index is at least 1, so the previous button is always
			// shown again.
			if(currentScreenNumber > 0){
				NGUITools.SetActive(prevButton, true);
			}
		}		
	}

	void PreviousScreen(){
		
		if(currentScreenNumber <= screens.Length - 1){
		
			NGUITools.SetActive(screens[currentScreenNumber], false);
			
			currentScreenNumber --;
			
			NGUITools.SetActive(screens[currentScreenNumber], true);
			
			// Back at screen 0, the previous button is hidden, since there is nothing before it.
			if(currentScreenNumber <= 0){
				NGUITools.SetActive(prevButton, false);
			}
			
			// Any step back leaves at least one screen ahead, so next returns and quit is hidden.
			if(currentScreenNumber < screens.Length - 1){
				NGUITools.SetActive(nextButton, true);
				NGUITools.SetActive(quitButton, false);
			}
		}		
	}
} 
