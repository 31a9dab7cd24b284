/*
 * Turns on rapid fire for the player by copying the fire-rate multiplier (default 2) and the
 * duration into static Player fields. There is no check for an active boost, so a new pickup
 * overwrites the running multiplier and length.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpRapidFire : PowerUp {

	[SerializeField, FormerlySerializedAs("LengthOfPowerupInSeconds")]
	private float _lengthOfPowerupInSeconds;
	[SerializeField, FormerlySerializedAs("fireRateMultiplier")]
	private float _fireRateMultiplier = 2;

	public float FireRateMultiplier {
		get { return _fireRateMultiplier; }
		set { _fireRateMultiplier = value; }
	}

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
		
		Player.rapidFireEnabled = true;
		Player.adjustableFireRate = FireRateMultiplier;
		// Unlike the scale power-up, this does not reset any elapsed-time counter.
		Player.lengthOfRapidFireInSeconds = LengthOfPowerupInSeconds;

		return true;
	}

}
