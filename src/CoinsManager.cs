/*
 * Loads the saved coin count at start. Each UpdateCoins adds one, saves the count under "Coins"
 * and shows it on the label.
 */
using UnityEngine;

	public class CoinsManager : MonoBehaviour {
	
	public UILabel CoinsLabel;

	private int coins;				

		void Start () {
			coins = PlayerPrefs.GetInt("Coins" , 0);
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		public void  UpdateCoins (){			
				coins++;
				PlayerPrefs.SetInt("Coins",coins); 
				CoinsLabel.text = "" + coins; 		
		}
	}
