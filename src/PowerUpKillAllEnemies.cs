/*
 * On player pickup, calls Die on the GenericEnemy of every object tagged Enemy and counts as
 * collected; other actors are refused.
 */
using UnityEngine;

public sealed class PowerUpKillAllEnemies : PowerUp {
	
	protected override bool OnActorCollect(GameObject actor)
	{
		if (actor.CompareTag("Player")) {
			return OnPlayerCollect(actor);
		}

		return false;
	}

	private bool OnPlayerCollect(GameObject actor)
	{

		// Find all of the enemies and kill them.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject enemy in enemies) {
			GenericEnemy e = enemy.GetComponent<GenericEnemy>();
			// Tagged objects without a GenericEnemy component are skipped.
			if (e != null) {
				e.Die();
			}
		}


		return true;
	}
}
