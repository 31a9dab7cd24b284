/*
 * Heals the player or a sidekick on pickup, capped at their maximum HP, and refuses the pickup
 * when they are already full. For the player, the serialized bonus is scaled by a difficulty
 * factor read from PlayerPrefs on each pickup; sidekicks get the unscaled bonus.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpMoreHealth : PowerUp {
	
	[SerializeField, FormerlySerializedAs("hitPointsToAdd")]
	private int _hitPointsToAdd = 1;

    int currentDifficulty;

    /// <summary>
    /// These difficulty multipliers are applied only to the player's bonus.
    /// </summary>
    float HitPointsToAddEasy = 1.15f;
    float HitPointsToAddMedium = 1.0f;
    float HitPointsToAddHard = 0.85f;
    float HitPointsToAddImpossible = 0.50f;

    float HitPointModifier;


	public int HitPointsToAdd {
		get { return _hitPointsToAdd; }
		set { _hitPointsToAdd = value; }
	}

	
	protected override bool OnActorCollect(GameObject actor)
	{
		if (actor.CompareTag("Player")) {
			return OnPlayerCollect(actor);
		
		}
		else if (actor.CompareTag("Sidekick")) {
			return OnSidekickCollect(actor);
		
		}
		
		return false;
	}

	private bool OnPlayerCollect(GameObject actor)
	{
		if (Player.Current.HP < Player.maxHP){

            // We Have a User Defined Difficulty Set and Loaded
            currentDifficulty = PlayerPrefs.GetInt("difficulty");

            // Set HitPointModifier Based On Difficulty
            if (currentDifficulty == 4)
            {
                // Difficulty 4 gives 0.5, 3 gives 0.85 and 1 gives 1.15. Any other value,
                // including the 0 that GetInt returns for a missing key, gives 1.0.
                HitPointModifier = HitPointsToAddImpossible;

            }
            else if (currentDifficulty == 3)
            {
                HitPointModifier = HitPointsToAddHard;

            }
            else if (currentDifficulty == 1)
            {
                HitPointModifier = HitPointsToAddEasy;

            }
            else
            {
                HitPointModifier = HitPointsToAddMedium;

            }



            // Base Health Bonus, at least one point; the serialized bonus itself is left as set
		    int hitPointsToAdd = Mathf.Max(1, (int)(HitPointsToAdd * HitPointModifier));

            // Give The Bonus To The Player
            Player.Current.HP = Mathf.Min(Player.maxHP, Player.Current.HP + hitPointsToAdd);

			// Example: a bonus of 3 on Hard gives (int)(3 * 0.85) = 2, and a bonus of 1 on
			// Impossible gives 0, which Max raises to 1. HP 9 of 10 plus 2 is capped at 10.
			return true;
		}
		return false;
	}

	
	private bool OnSidekickCollect(GameObject actor)
	{
		Sidekick thisSidekick = actor.GetComponent<Sidekick>();

		// A full sidekick refuses the pickup. Otherwise it is healed by the raw HitPointsToAdd,
		// capped at its maxHP.
		if (thisSidekick.HP < thisSidekick.maxHP){
		
			thisSidekick.HP = Mathf.Min(thisSidekick.maxHP, thisSidekick.HP + HitPointsToAdd);
			
			return true;
		}
		return false;
	}
	
	
}
