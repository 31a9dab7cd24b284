/*
 * Shows the player's weapon model that matches the static Player.currentWeaponType and hides the
 * rest. Awake syncs once, and Update re-syncs only when the type differs from the cached
 * lastWeaponType, so models are toggled on a change rather than every frame. Each sync hides all
 * assigned models first, then activates at most one.
 */
using UnityEngine;

public class HideShowPlayerWeapons : MonoBehaviour
{
	public GameObject weaponGun;
	public GameObject weaponMachineGun;
	public GameObject weaponShotgun;
	public GameObject weaponSuperShotgun;
	public GameObject weaponRocketLauncher;
	public GameObject weaponFlamethrower;
	public GameObject weaponGrenade;
	public GameObject weaponLightning;
	public GameObject weaponKnife;
	public GameObject weaponChainsaw;
	
	private WeaponType lastWeaponType;
	
	void Awake ()
	{
		UpdateWeaponType();
	}
	
	void Update ()
	{
		if (Player.currentWeaponType != lastWeaponType)
		{
			UpdateWeaponType();
		}
	}
	
	void UpdateWeaponType ()
	{
		// Caching the type first means an unexpected type is logged once per change, not every
		// frame.
		lastWeaponType = Player.currentWeaponType;

		weaponGun.gameObject.SetActive(false);
		weaponMachineGun.gameObject.SetActive(false);
		weaponShotgun.gameObject.SetActive(false);
		weaponSuperShotgun.gameObject.SetActive(false);
		weaponRocketLauncher.gameObject.SetActive(false);
		weaponFlamethrower.gameObject.SetActive(false);
		weaponGrenade.gameObject.SetActive(false);
		weaponLightning.gameObject.SetActive(false);
		
		// The knife and chainsaw may be left unassigned and are skipped here, but the switch
		// activates them without a check, so those weapon types need their fields set.
		if (weaponKnife != null)
		{
			weaponKnife.gameObject.SetActive(false);
		}
		
		if (weaponChainsaw != null)
		{
			weaponChainsaw.gameObject.SetActive(false);
		}
		
		switch (Player.currentWeaponType)
		{
			case WeaponType.Gun:
				weaponGun.gameObject.SetActive(true); break;
			case WeaponType.MachineGun:
				weaponMachineGun.gameObject.SetActive(true); break;
			case WeaponType.Shotgun:
				weaponShotgun.gameObject.SetActive(true); break;
			case WeaponType.SuperShotgun:
				weaponSuperShotgun.gameObject.SetActive(true); break;
			case WeaponType.RocketLauncher:
				weaponRocketLauncher.gameObject.SetActive(true); break;
			case WeaponType.Flamethrower:
				weaponFlamethrower.gameObject.SetActive(true); break;
			case WeaponType.Grenade:
				weaponGrenade.gameObject.SetActive(true); break;
			case WeaponType.Lightning:
				weaponLightning.gameObject.SetActive(true); break;
			case WeaponType.Knife:
				weaponKnife.gameObject.SetActive(true); break;
			case WeaponType.Chainsaw:
				weaponChainsaw.gameObject.SetActive(true); break;
			default:
				// An unlisted type leaves every model hidden.
				Debug.LogError(string.Format("Unexpected weapon type '{0}'.", Player.currentWeaponType)); break;
		}
	}
}
