/*
 * Damages whatever collides with it according to its tag. Player, Sidekick and Enemy objects each
 * receive damageInflicted through their own component's TakeDamage, along with the tile position
 * and the collision's relative velocity; other tags are ignored.
 */
using UnityEngine;

public class KillerTile : MonoBehaviour
{
	
	[SerializeField]
	protected int damageInflicted = 1;


	void OnCollisionEnter(Collision collisionInfo)
	{
		// The tags are checked independently, and a tagged object without the matching component
		// would make its call throw.
		if (collisionInfo.gameObject.CompareTag("Player"))
		{
			Debug.Log ("---------> Killer Tile PLAYER collision <-----------");
			collisionInfo.gameObject.GetComponent<Player>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "What is this part in quotes?", 0);
		}  

		if (collisionInfo.gameObject.CompareTag("Sidekick"))
		{
			Debug.Log ("---------> Killer Tile SIDEKICK collision <-----------");
			collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "What is this part in quotes?", 0);
		} 

		if (collisionInfo.gameObject.CompareTag("Enemy"))
		{
			Debug.Log ("---------> Killer Tile ENEMY collision <-----------");
			collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "What is this part in quotes?", 0);
		} 
	}
}
