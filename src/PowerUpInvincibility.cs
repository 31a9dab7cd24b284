/*
 * Grants timed invincibility to the player on pickup by setting the static Player flag and copying
 * the serialized duration into Player.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpInvincibility:PowerUp {

	[SerializeField, FormerlySerializedAs("LengthOfPowerupInSeconds")]
	private float _lengthOfPowerupInSeconds;

	public float LengthOfPowerupInSeconds {
		get { return _lengthOfPowerupInSeconds; }
		set { _lengthOfPowerupInSeconds = value; }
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
			// While invincibility is running the pickup is refused, so the running timer length is
			// not overwritten.
			return false;
		}

		Player.invincibilityEnabled = true;
		Player.lengthOfInvincibilityInSeconds = LengthOfPowerupInSeconds;

		return true;
	}

}
