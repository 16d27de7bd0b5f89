/*
 * On scene start, reads the saved car name and colour index from PlayerPrefs, activates the
 * matching object in Cars and passes the index to that object's CustomCars component.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarsCustomization : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Defaults to "Car1" and colour 0 when nothing has been saved, so a first run still shows
		// a car.
		string SelectedCar = PlayerPrefs.GetString("SelectedCar","Car1");
		int texCounter = PlayerPrefs.GetInt("MyColour",0);

		// Car1 to Car7 map to Cars[0] to Cars[6], so Cars needs seven entries for the last branch;
		// any other name activates nothing.
		if(SelectedCar == "Car1")
		{
			Cars[0].SetActive(true);
			Cars[0].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car2")
		{
			Cars[1].SetActive(true);
			Cars[1].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car3")
		{
			Cars[2].SetActive(true);
			Cars[2].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car4")
		{
			Cars[3].SetActive(true);
			Cars[3].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car5")
		{
			Cars[4].SetActive(true);
			Cars[4].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car6")
		{
			Cars[5].SetActive(true);
			Cars[5].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
		else if(SelectedCar == "Car7")
		{
			Cars[6].SetActive(true);
			Cars[6].GetComponent<CustomCars>().SetMyTexture(texCounter);
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Filled in the Inspector; the chosen element needs a CustomCars component.
	/// </summary>
	public GameObject[] Cars;
	private static Dictionary<string, int> cf;
}
