/*
 * Works like invincibility, but also spawns DamagerPrefab at the pickup's position when the player
 * collects it. The pickup is refused while invincibility is running, and that check comes before
 * anything spawns, so a refused pickup creates nothing.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpOffensiveInvincibility:PowerUp {

	[SerializeField, FormerlySerializedAs("LengthOfPowerupInSeconds")]
	private float _lengthOfPowerupInSeconds;
	[SerializeField, FormerlySerializedAs("damagerPrefab")]
	private GameObject _damagerPrefab;


	public float LengthOfPowerupInSeconds {
		get { return _lengthOfPowerupInSeconds; }
		set { _lengthOfPowerupInSeconds = value; }
	}

	public GameObject DamagerPrefab {
		get { return _damagerPrefab; }
		set { _damagerPrefab = value; }
	}
	
	protected override bool OnActorCollect(GameObject actor)
	{
		if (actor.CompareTag("Player")) {
			return OnPlayerCollect(actor);
		}
		return false;
	}

	private bool OnPlayerCollect(GameObject actor)
	{
		// Can't stack invincibility, so don't let them collect it.
		if (Player.invincibilityEnabled) {
			return false;
		}

		// Subtracting Vector3.forward lowers z by one, so a pickup at z 0 spawns the damager at z
		// -1, with no rotation.
		Instantiate(DamagerPrefab, transform.position - Vector3.forward, Quaternion.identity);
		
		// Only the flag and the length are set here; the timing itself is handled outside this
		// class.
		Player.invincibilityEnabled = true;
		Player.lengthOfInvincibilityInSeconds = LengthOfPowerupInSeconds;

		return true;
	}

}
