/*
 * Heals one enemy on a timer: while the flag is on, frame time accumulates, and once it exceeds
 * the interval the enemy's GenericEnemy receives a fixed amount and the timer restarts.
 */
using UnityEngine;

public class GiveEnemyHealthOverTime : MonoBehaviour {

	private float secondsSinceLastHealthBoost;

	public GameObject enemyGameObject;

	public bool giveHealthBoostAfterSomeTime =true;

	public float numberOfSecondsBetweenHealthBoost=5;

	public int amountOfHealthPerBoost=10;

	void Update (){

		if (giveHealthBoostAfterSomeTime)
		{
			// The check is strictly greater, and the boost frame adds no time, so the timer
			// restarts from zero.
			if (secondsSinceLastHealthBoost > numberOfSecondsBetweenHealthBoost)
			{
				GiveEnemyHealthBoost();
			}
			else
			{
				secondsSinceLastHealthBoost+= Time.deltaTime;
			}
		}
	}

	void GiveEnemyHealthBoost (){

		enemyGameObject.GetComponent<GenericEnemy>().EnemyReceiveHealth(amountOfHealthPerBoost);
		secondsSinceLastHealthBoost=0;
	}
}
