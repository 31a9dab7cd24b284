/*
 * Shows the rapid-fire icon and a shrinking meter while Player.rapidFireEnabled is set. The HUD
 * switches on only when Player.Current also exists. Each frame the meter scales to the remaining
 * fraction, and the HUD switches off and resets when the flag clears.
 */
using UnityEngine;

public class PowerUpHUDRapidFire : MonoBehaviour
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

		if ((Player.rapidFireEnabled == true) && (powerUpIsOn == false) && Player.Current != null)
		{

			powerUpIsOn = true;

			TurnEverythingOn();

		}

		if (powerUpIsOn == true)
		{

			float lengthOfRapidFire = Player.lengthOfRapidFireInSeconds;
			
			float secondsSinceRapidFireBeganTemp = Player.secondsSinceRapidFireBegan;

			// Example: length 8 and 2 seconds elapsed gives 0.75.
			percentOfMeter = (lengthOfRapidFire - secondsSinceRapidFireBeganTemp) / lengthOfRapidFire;
				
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

		if ((powerUpIsOn == true) && (Player.rapidFireEnabled == false))
		{

			powerUpIsOn = false;

			TurnEverythingOff();

			percentOfMeter = 1.0f;
		}

	}

}
