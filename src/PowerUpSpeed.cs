/*
 * Grants a timed speed boost by setting Player.rapidSpeedEnabled and copying the multiplier
 * (default 2) and the duration into Player. The pickup is refused while a boost is running, so an
 * active boost keeps its original multiplier and length.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpSpeed : PowerUp {
	[SerializeField, FormerlySerializedAs("LengthOfPowerupInSeconds")]
	private float _lengthOfPowerupInSeconds;
	[SerializeField, FormerlySerializedAs("speedRateMultiplier")]
	private float _speedRateMultiplier = 2;

	public float SpeedRateMultiplier {
		get { return _speedRateMultiplier; }
		set { _speedRateMultiplier = value; }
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
		// Can't stack speed, so don't let them collect.
		if (Player.rapidSpeedEnabled) {
			return false;
		}
		Player.rapidSpeedEnabled = true;
		Player.adjustableSpeedRate = SpeedRateMultiplier;
		Player.lengthOfRapidSpeedInSeconds = LengthOfPowerupInSeconds;

		return true;
	}

}
