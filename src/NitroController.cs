/*
 * Drains nitro while the button is held and refills it otherwise, keeping currentValue in 0..1.
 * While boosting, the drag multiplier is set to 2.5. A separate timed auto-nitro, started by
 * AutoNitroStart, moves the player's indicator and raises drag for cars not controlled by the
 * player.
 */
using UnityEngine;

public class NitroController : MonoBehaviour {
	
	// variables
	public float decreaseSpeed = 0.5f;
	public float regenerationSpeed = 0.1f;
	public float currentValue = 1.0f;
	
	public SimpleVehicle playerCar;
	public UISlider indicator;
	public Easyflow motionBlur;
	
	private bool isPressed;
	public bool isPlayer;
	
	//auto nitro
	public float AutoNitroTime = 3f;
	private float AutoNitroTimer = 0f;
	public float AutonitroBlur = 0.7f;
	public float FOVAddition = 9f;	
	public float gravityAddition = 2.5f;	
	public Camera cam;
			
	void Update () 
	{
		// count down nitro
		if (isPressed && currentValue > 0.0f)
		{
			// At 0.5 per second a full tank lasts two seconds. At 0.1 per second it refills from
			// empty in ten.
			currentValue -= decreaseSpeed * Time.deltaTime;
			if (currentValue < 0.0f)
				currentValue = 0.0f;
		}		
		// recharge nitro
		if (!isPressed && currentValue < 1.0f)
		{
			currentValue += regenerationSpeed * Time.deltaTime;
			if (currentValue > 1.0f)
				currentValue = 1.0f;
		}
		// nitro pressed, with some left in the tank
		if (isPressed && currentValue > 0.0f)
		{			
			playerCar.dragCoeffMultiplayer = 2.5f;
			if (motionBlur != null)
				motionBlur.MotionScale = 0.5f;
		}
		else
		{
			playerCar.dragCoeffMultiplayer = 1f;
			if (isPlayer && motionBlur != null)
				motionBlur.MotionScale = 0.0f;
		}
		
		AutoNitroUpdate();
	}
	
	public void AutoNitroStart()
	{
		AutoNitroTimer = AutoNitroTime;		
	}
	
	void AutoNitroUpdate()
	{
		if(AutoNitroTimer > 0)
		{
			AutoNitroTimer -= Time.deltaTime;
			
			// The factor ramps from 0 to 1 over the first half and back down over the second. With
			// AutoNitroTime 3, timer 2.25 gives 0.5, 1.5 gives 1 and 0.75 gives 0.5.
			float middle = AutoNitroTime/2f;
			float currentFOV = 0f;
			if(AutoNitroTimer >= middle)
				currentFOV = 1 - (AutoNitroTimer - middle)/middle;
			else
				currentFOV = 1 - (middle - AutoNitroTimer)/middle;
			
			if(currentFOV > 1)
				currentFOV = 1;
			if(currentFOV < 0)
				currentFOV = 0;
			if(isPlayer)
			{
				indicator.sliderValue = AutoNitroTimer/AutoNitroTime;
				float velo = playerCar.carSpeed/(playerCar.maxSpeed*0.5f);
				if(velo < 0)
					velo = 0; 
				if(velo > 1)
					velo = 1;
			}
			// This runs after Update has set the value, so it overrides it for such cars: a factor
			// of 1 with gravityAddition 2.5 gives 3.5.
			if(!playerCar.ControlledByPlayer)
				playerCar.dragCoeffMultiplayer = 1+gravityAddition*currentFOV;
		}
	}
	
	void FixedUpdate () 
	{
	}
	
	public void OnNitroPress()
	{
		isPressed = true;
	}
	
	public void OnNitroRelease()
	{
		isPressed = false;
	}
}
