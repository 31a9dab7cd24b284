using UnityEngine;

/// <summary>
/// Deals damage to enemies and props on contact, with a size that follows the player's scale.
/// </summary>
public class MeleeAttack : MonoBehaviour {


	//This turns ON/OFF the ability of the melee attack to hurt what it hits
	public static bool isAttacking = true;


	[SerializeField] protected LayerMask layerMask;

	//------------------------------
	//AREA OF EFFECT ABILITY--
	//------------------------------
	[SerializeField] protected bool doDamageToPlayer;


	//------------------------------
	//HIT WALL --------------------
	//------------------------------
	[SerializeField] protected bool isWallFxPooled;
	[SerializeField] protected GameObject hitWallFxPrefab;

	//------------------------------
	//DAMAGE AMOUNT ----------------
	//------------------------------
	[SerializeField] protected int damageInflicted = 1;//how much health damage the attack inflicts

	//------------------------------
	//HIT WALL --------------------
	//------------------------------
	public float waitSecondsBeforeDestroyWallHit = 1.0f;


	void Awake() {
		if (Player.playerScaleEnabled) {
			// Z keeps the default scale even when a custom player scale is enabled; only X and Y
			// use the new scale.
			transform.localScale = new Vector3 (Player.newPlayerScale, Player.newPlayerScale, Player.defaultPlayerScale);
		} else {
			transform.localScale = new Vector3 (Player.defaultPlayerScale, Player.defaultPlayerScale, Player.defaultPlayerScale);
		}
	}

	// Update is called once per frame
	void Update () {



	}//UPDATE





	//===================================
	//TRIGGER EVENTS ====================
	//===================================

	//For RigidBoby
	void OnCollisionEnter (Collision collisionInfo){

		// An enemy must carry Sandbag or GenericEnemy, otherwise the else branch throws.
		if (isAttacking == true && collisionInfo.gameObject.CompareTag("Enemy") ) { //ENEMY

			//------------------------------
			//AREA OF EFFECT ABILITY--
			//------------------------------
			//Damage enemy
			Sandbag sb = collisionInfo.gameObject.GetComponent<Sandbag> ();
			if (sb) {
				// "Nobody" and 0 are passed as fixed attacker values in every call.
				collisionInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
			} else {
				collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
			}

		}

		// Props go through the same Sandbag or GenericEnemy damage path as enemies, so props need
		// one of those components too.
		if (isAttacking == true && collisionInfo.gameObject.CompareTag("Prop") ) { //PROP

			//------------------------------
			//AREA OF EFFECT ABILITY--
			//------------------------------
			//Damage prop
			Sandbag sb = collisionInfo.gameObject.GetComponent<Sandbag> ();
			if (sb) {
				collisionInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
			} else {
				collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
			}
			Debug.Log ("I hit a prop!!!");

		}


	}//ON COLLISION ENTER


	//For RigidBody
	void OnCollisionStay (Collision collisionInfo){
	}//ON COLLISION STAY




	void OnCollisionExit (Collision collisionInfo){

	}//ON COLLISION EXIT


	//===================================
	//===================================
		


}//CLASS
