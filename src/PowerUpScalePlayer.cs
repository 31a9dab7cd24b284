/*
 * Scales the player for a set time on pickup by writing the new scale (default 1.5) and the
 * duration into static Player fields. It is never refused by the player.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpScalePlayer : PowerUp {
	
	[SerializeField, FormerlySerializedAs("LengthOfPowerupInSeconds")]
	private float _lengthOfPowerupInSeconds;

	[SerializeField, FormerlySerializedAs("newPlayerScale")]
	private float _newPlayerScale = 1.5f;

	public float NewPlayerScale {
		get { return _newPlayerScale; }
		set { _newPlayerScale = value; }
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
		
		Player.playerScaleEnabled = true;
		// Zeroing the elapsed counter means a pickup during an active scale restarts its clock
		// with the latest scale, instead of being refused.
		Player.secondsSincePlayerScaleBegan = 0;
		Player.newPlayerScale = NewPlayerScale;
		Player.lengthOfPlayerScaleInSeconds = LengthOfPowerupInSeconds;

		return true;
	}

}
