/*
 * Shows the weapon power-up HUD while Player.changeWeaponEnabled is set. Update polls the static
 * Player state each frame, lights the icon for the current weapon through SetWeapon, and shrinks
 * the meter as time runs out. TurnEverythingOff hides every icon and the holder, and it runs at
 * Start, before an icon switch, and when the power-up ends.
 */
using UnityEngine;

public class PowerUpHUDWeapon:MonoBehaviour {
	
	
	[SerializeField] private GameObject shotgunIconGameObject;
	[SerializeField] private GameObject rocketLauncherIconGameObject;
	[SerializeField] private GameObject flamethrowerIconGameObject;
	[SerializeField] private GameObject grenadeIconGameObject;
	
	[SerializeField] private GameObject powerUpHolderGameObject;
	[SerializeField] private GameObject powerUpMeterGameObject;
	private bool weaponPowerUpIsOn;
	private WeaponType currentWeapon;
	private float percentOfMeter = 1.0f;
	
	void Start() {
		
		TurnEverythingOff();
		
	}
	
	private void TurnEverythingOff() {
		
		shotgunIconGameObject.SetActive(false);
		rocketLauncherIconGameObject.SetActive(false);
		flamethrowerIconGameObject.SetActive(false);
		grenadeIconGameObject.SetActive(false);
		
		powerUpHolderGameObject.SetActive(false);
		
	}
	
	private void SetWeapon() {
		
		currentWeapon = Player.currentWeaponType;
		
		switch(currentWeapon) {
			case WeaponType.Shotgun:
				shotgunIconGameObject.SetActive(true);
				break;
				
			case WeaponType.RocketLauncher:
				rocketLauncherIconGameObject.SetActive(true);
				break;
				
			case WeaponType.Flamethrower:
				flamethrowerIconGameObject.SetActive(true);
				break;
				
			case WeaponType.Grenade:
				grenadeIconGameObject.SetActive(true);
				break;
				
			default:
				Debug.LogWarning(string.Format("Unexpected weapon type '{0}' for PowerUpHUDWeapon.", currentWeapon));
				break;
		}
		
		powerUpHolderGameObject.SetActive(true);
		
	}
	
	void Update() {
		
		if (!weaponPowerUpIsOn && Player.changeWeaponEnabled) {
			
			weaponPowerUpIsOn = true;
			
			SetWeapon();
			
		}
		
		if (weaponPowerUpIsOn) {
			
			// Everything is hidden first because SetWeapon only turns one icon on, so without this
			// the old and new icons would both show.
			if (currentWeapon != Player.currentWeaponType) {
				
				TurnEverythingOff();
				SetWeapon();
				
			}
			
			
			float originalDuration = Player.lengthOfChangeWeaponInSeconds;
			float currentSeconds = Player.secondsSinceChangeWeaponBegan;
			// This is the fraction of time left: with a 10 second duration and 4 seconds elapsed,
			// (10 - 4) / 10 = 0.6.
			percentOfMeter = ((originalDuration - currentSeconds) / originalDuration);
			
			
			// Only positive fractions are applied, so when time is up the bar keeps its last
			// positive width until the power-up ends.
			if (powerUpMeterGameObject != null && (percentOfMeter > 0)) {
				
				powerUpMeterGameObject.transform.localScale = new Vector3(percentOfMeter,1,1);
			
			}
			
		}
		
		// This runs after the meter update, so the meter is still updated once on the frame the
		// power-up ends.
		if (weaponPowerUpIsOn && !Player.changeWeaponEnabled) {
			
			weaponPowerUpIsOn = false;
			
			TurnEverythingOff();
			
			percentOfMeter = 1.0f;
			
		}
	}
}
