/*
 * Cycles a car's paint through a list of materials or textures, or applies a given index. The
 * object's name decides which renderer changes and whether its material or its texture is swapped.
 */
using UnityEngine;


public class CustomCars : MonoBehaviour {
	
	public Texture2D [] MyColours;
	public Material [] MyMat;
	
	int ind;
	public int MyPrice;
		
	// Use this for initialization
	void Awake () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void NextColour()
	{
			// Wraps around: with 4 colours, index 3 goes back to 0. "Car1" indexes MyMat with this
			// value, so MyMat needs at least as many entries as MyColours.
			ind = (ind+1)%(MyColours.Length);
			
			if(this.transform.name == "Car1")
			{
				this.transform.GetChild(0).transform.renderer.material = MyMat[ind];
			}
			else if(this.transform.name == "Car4")
			{
				this.transform.GetChild(0).transform.renderer.material.mainTexture = MyColours[ind];
			}
			else if(this.transform.name == "Car6")
			{
				this.transform.FindChild("Object001").transform.renderer.material.mainTexture = MyColours[ind];
			}
			else
			{
				this.transform.renderer.material.mainTexture = MyColours[ind];
			}
			
			// Only NextColour saves the choice. SetMyTexture applies an index without saving it or
			// updating ind.
			PlayerPrefs.SetInt("MyColour", ind);
	}
	
	public void SetMyTexture(int ind)
	{
			if(this.transform.name == "Car1")
			{
				this.transform.GetChild(0).transform.renderer.material = MyMat[ind];
			}
			else if(this.transform.name == "Car4")
			{
				this.transform.GetChild(0).transform.renderer.material.mainTexture = MyColours[ind];
			}
			else if(this.transform.name == "Car6")
			{
				this.transform.FindChild("Object001").transform.renderer.material.mainTexture = MyColours[ind];
			}
			else
			{
				this.transform.renderer.material.mainTexture = MyColours[ind];
			}
	}
}
