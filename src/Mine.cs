/*
 * Hurts a player or sidekick that steps on this mine. It spawns an explosion prefab one unit along
 * negative z and optionally destroys the mine. Awake can schedule the mine's own removal after
 * DestroyInSeconds.
 */
using UnityEngine;

public class Mine : MonoBehaviour {

							//PLAYER
	public static bool invincibilityEnabled = false;

	[SerializeField] protected bool disappearAfterSomeTime;

	public float DestroyInSeconds;


	//------------------------------
	//SELF-DESTRUCT DAMAGE AMOUNT ---
	//------------------------------
	[SerializeField] protected GameObject explodeAnimPrefab;
	[SerializeField] protected int damageInflicted = 1;//how much health damage the mine inflicts
	public float DestroyExplodePrefabInSeconds = 1.0f;

	[SerializeField] protected bool getsDestroyed = true;

	// Use this for initialization
	void Awake () {
		if (disappearAfterSomeTime == true) {
			// Removal is scheduled once at Awake; DestroyInSeconds must be set before then.
			Destroy (gameObject, DestroyInSeconds);
		}
	}

	//For RigidBoby
	void OnCollisionEnter (Collision collisionInfo){

		if (collisionInfo.gameObject.CompareTag("Player") ) {
			Debug.Log("Player Stepped on Mine!!!");
			Debug.Log("Player invincibilityEnabled = " + Player.invincibilityEnabled);

			// Reads Player.invincibilityEnabled; while it is true, the mine does nothing and stays
			// in place.
			if(Player.invincibilityEnabled == false){
				GameObject tempObject = Instantiate(explodeAnimPrefab, transform.position - Vector3.forward , Quaternion.identity);
				Destroy(tempObject.gameObject, DestroyExplodePrefabInSeconds);

				if(getsDestroyed == true){
					Destroy (gameObject);
				}

				// Destroy is deferred to the end of the frame, so damage is still applied after
				// the mine is marked for removal.
				collisionInfo.gameObject.GetComponent<Player>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
			}
		}
		else if (collisionInfo.gameObject.CompareTag("Sidekick") ) {
			Debug.Log("Sidekick Stepped on Mine!!!");
			// The sidekick path has no invincibility check and removes the explosion after a fixed
			// 1 second.
			GameObject tempObject = Instantiate(explodeAnimPrefab, transform.position - Vector3.forward , Quaternion.identity);
			Destroy(tempObject.gameObject, 1);

			if(getsDestroyed == true){
				Destroy (gameObject);
			}

			collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
		}


	}//ON COLLISION ENTER



	void OnCollisionStay (Collision collisionInfo){

	}//ON COLLISION STAY



	void OnCollisionExit (Collision collisionInfo){
		
	}//ON COLLISION EXIT
	




}//CLASS
