/*
 * On start, sets four static Player length and flag pairs to 0 and false, then calls
 * KeyInventory.ResetAllKeys. Statics survive scene loads, so without this the values would carry
 * over into the new scene.
 */
using UnityEngine;

public class ResetTheThings : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Player.lengthOfChangeWeaponInSeconds = 0;
        Player.changeWeaponEnabled = false;

        Player.lengthOfRapidFireInSeconds = 0;
        Player.rapidFireEnabled = false;

        Player.lengthOfInvincibilityInSeconds = 0;
        Player.invincibilityEnabled = false;

        Player.lengthOfRapidSpeedInSeconds = 0;
        Player.rapidSpeedEnabled = false;

        KeyInventory.ResetAllKeys();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
