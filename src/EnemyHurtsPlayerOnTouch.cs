/*
 * Placed on the player: each time an object tagged "Enemy" keeps touching it and damageInterval
 * seconds have passed, it spawns blood at Player.Current's position and takes one HP from that
 * player.
 */
using UnityEngine;

public class EnemyHurtsPlayerOnTouch : MonoBehaviour
{
	[SerializeField]
	protected GameObject bloodPrefab;

	public int damageInterval = 2;
	private float secondsSinceLastDamage = 0f;

	void OnCollisionEnter(Collision collisionInfo)
	{
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		if(secondsSinceLastDamage>damageInterval)
		{
			if(collisionInfo.gameObject.CompareTag("Enemy"))
			{
				Debug.Log("Damage Enemy Touched Player!!!");

				Vector3 pos = Player.Current.transform.position;
				print("Transform=" + pos);

				GameObject blood = Instantiate(bloodPrefab, pos, Quaternion.identity);
				Destroy(blood.gameObject, 1f);

				Player.Current.HP--;

				// Resetting here means at most one hit per interval, even when several enemies
				// touch the player at once.
				secondsSinceLastDamage = 0f;
			}
		}
	}

	void OnCollisionExit(Collision collisionInfo)
	{
	}

	void Update()
	{
		secondsSinceLastDamage += Time.deltaTime;
	}
}
