/*
 * Shows the rapid-speed icon and a shrinking meter while Player.rapidSpeedEnabled is set. Update
 * switches the HUD on when the flag turns true. It scales the meter by the remaining fraction each
 * frame and switches off and resets when the flag clears.
 */
using UnityEngine;

public class PowerUpHUDRapidSpeed : MonoBehaviour
{

	[SerializeField]
	GameObject powerupIconGameObject;

	[SerializeField]
	GameObject powerUpHolderGameObject;

	[SerializeField]
	GameObject powerUpMeterGameObject;


	/// <summary>
	/// Keeps on and off to once per flag change.
	/// </summary>
	bool powerUpIsOn = false;

	float percentOfMeter = 1.0f;

	void Start ()
	{

		TurnEverythingOff();

	}
	
	void TurnEverythingOff ()
	{
		powerupIconGameObject.SetActive(false);
		powerUpHolderGameObject.SetActive(false);
	}


	void TurnEverythingOn ()
	{
		powerupIconGameObject.SetActive(true);
		powerUpHolderGameObject.SetActive(true);
	}

	void Update ()
	{

		if ((Player.rapidSpeedEnabled == true) && (powerUpIsOn == false))
		{

			powerUpIsOn = true;

			TurnEverythingOn();

		}

		if (powerUpIsOn == true)
		{

			float lengthOfRapidSpeed = Player.lengthOfRapidSpeedInSeconds;
			
			float secondsSinceRapidSpeedBeganTemp = Player.secondsSinceRapidSpeedBegan;

			// Example: length 5 and 1 second elapsed gives 0.8.
			percentOfMeter = (lengthOfRapidSpeed - secondsSinceRapidSpeedBeganTemp) / lengthOfRapidSpeed;
				
			// A fraction at or below zero leaves the last scale and logs.
			if ((powerUpMeterGameObject != null) && (percentOfMeter > 0.0f))

			{

				powerUpMeterGameObject.transform.localScale = new Vector3 (percentOfMeter, 1.0f, 1.0f);

			}

			else
			{
				Debug.Log ("Hiding power up meter because something was not right");
			}

		}

		if ((powerUpIsOn == true) && (Player.rapidSpeedEnabled == false))
		{

			powerUpIsOn = false;

			TurnEverythingOff();

			percentOfMeter = 1.0f;
		}

	}

}
