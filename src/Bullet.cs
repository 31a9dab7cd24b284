/*
 * Drives a projectile. Each frame it moves along its local up axis and raycasts ahead by the
 * distance it is about to travel. Whatever it hits with a Damageable component takes damage, and
 * the hit is counted in LevelControl; the bullet then spawns an impact effect and either returns
 * to the "Projectiles" pool or is destroyed. Awake turns the two inspector enums into the
 * bulletBelongsTo and bulletTypeInt codes that every damage call, stat counter and door check
 * reads afterwards. Grenades ignore raycast hits: they run a fuse, then enable their trigger
 * collider so OnTriggerEnter deals the blast damage. Land mines and lightning deal damage through
 * OnCollisionEnter.
 */
using UnityEngine;
using PathologicalGames;

public class Bullet : MonoBehaviour {
	
	[SerializeField]
	protected bool isBulletPooled;
	[SerializeField]
	protected float speed = 20;
	/// <summary>
	/// Awake picks the starting speed between minSpeed and maxSpeed, and enemy bullets then scale
	/// it by the saved difficulty.
	/// </summary>
	[SerializeField]
	protected float minSpeed = 20;
	[SerializeField]
	protected float maxSpeed = 20;
	[SerializeField]
	protected int damageInflicted = 1;
	[SerializeField]
	protected LayerMask layerMask;
	[SerializeField]
	protected TrailRenderer tracer;
	[SerializeField]
	protected bool bulletSurvivesEnemyHit;
	
	[SerializeField]
	protected bool isGrenade;
	[SerializeField]
	protected float timeUntilGrenadeExplodes = 1;
	[SerializeField]
	protected float timeTilGrenadeExplodePrefabDestroyed = 1;
	[SerializeField]
	protected bool doDamageToEnemy = true;
	/// <summary>
	/// Fuse timer in seconds, advanced in Update until it reaches timeUntilGrenadeExplodes.
	/// ResetGrenade puts it back to 0 before a pooled grenade is despawned, because Awake does not
	/// run again for a reused instance.
	/// </summary>
	private float secondsSinceGrenadeThrowBegan;
	[SerializeField]
	protected bool isGrenadeExplosionPooled;
	[SerializeField]
	protected GameObject grenadeExplodeAnimPrefab;
	
	[SerializeField]
	protected bool isLightning;
	//these bullet types are dangerous when they do damage to player - self-harm
	[SerializeField]
	protected bool doDamageToPlayer;
	
	
	[SerializeField]
	protected bool isLandMine;
	[SerializeField]
	protected bool isLandMineExplodePooled;
	[SerializeField]
	protected GameObject landMineExplodeAnimPrefab;
	[SerializeField]
	protected bool canEnemyStepOnLandMine;
	[SerializeField]
	protected bool canLandMineExplodeFromGrenade;
	
	//walls
	[SerializeField]
	protected bool isWallFxPooled;
	[SerializeField]
	protected GameObject hitWallFxPrefab;
	/// <summary>
	/// Lifetime in seconds of a non-pooled wall-hit effect; pooled effects do not use it.
	/// </summary>
	public float waitSecondsBeforeDestroyWallHit = 1f;

	public enum BulletType
	{
		Bullet,
		Rocket,
		Flame,
		Grenade,
		Knife,
		Mine,
		Explosion
	}
	
	public enum WhoShootsThisBullet
	{
		Player,
		Sidekick,
		Enemy,
		DoesntGetShot
	}
	
	public BulletType bulletType;
	/// <summary>
	/// Numeric code set in Awake: Bullet 1, Rocket 2, Grenade 3, Flame 4, Knife 5, Mine 6, anything
	/// else 7. Grenade and Flame are swapped relative to the enum order, so compare against these
	/// numbers, not enum indices.
	/// </summary>
	[HideInInspector]
	public int bulletTypeInt;
	
	private int currentDifficulty;
	
	public WhoShootsThisBullet whoShootsThisBullet;
	/// <summary>
	/// Owner code set in Awake: 1 player, 2 sidekick, 3 enemy, 4 nobody. Stat counters, the skill
	/// bonus and door checks branch on it, while bulletBelongsToString carries the same owner as
	/// text to every TakeDamage call.
	/// </summary>
	private int bulletBelongsTo;
	private string bulletBelongsToString;
	private bool skillBonusAdded;
	
	public float Speed {
		get {
			return speed;
		}
		set {
			speed = value;
		}
	}
	
	/// <summary>
	/// Puts a grenade back into its thrown state before it goes to the pool, with the fuse
	/// restarted and the collider off, so its next use waits the full fuse before it can trigger
	/// damage.
	/// </summary>
	void ResetGrenade(){
		secondsSinceGrenadeThrowBegan = 0;
		gameObject.GetComponent<Collider>().enabled = false;
	}
	
	/// <summary>
	/// Adds the skill-4 bonus to damageInflicted once per instance, so a pooled bullet does not
	/// stack it on each hit and each collision or trigger enter.
	/// </summary>
	public void SetPlayerSkillPointBonuses(){
		if(bulletBelongsTo == 1 && !skillBonusAdded){
			damageInflicted += Player.playerSkill4TotalBonusForBullets;
			skillBonusAdded = true;
		}
	}
	
	
	void Awake () {
		// Random.Range with floats can return either bound; with the defaults of 20 and 20 the
		// speed is always 20.
		Speed = Random.Range(minSpeed, maxSpeed);
		
		// A grenade starts with its collider off so it deals no trigger damage in flight; Update
		// enables it once the fuse runs out.
		if(isGrenade){
			gameObject.GetComponent<Collider>().enabled = false;
		}
		
		//resize in Awake, so chars can be changed between attempts w/o reloading
		if(Player.playerScaleEnabled){
		// With scaling enabled, only x and y take the new scale and z keeps the default.
		transform.localScale = new Vector3(Player.newPlayerScale, Player.newPlayerScale, Player.defaultPlayerScale);
		}else{
			transform.localScale = new Vector3(Player.defaultPlayerScale, Player.defaultPlayerScale, Player.defaultPlayerScale);
		}
		
		
		//============set which character fired this bullet ========
		switch (whoShootsThisBullet){
			case WhoShootsThisBullet.Player:
				bulletBelongsTo = 1;
				bulletBelongsToString = "Player";
				break;
			case WhoShootsThisBullet.Sidekick:
				bulletBelongsTo = 2;
				bulletBelongsToString = "Sidekick";
				break;
			case WhoShootsThisBullet.Enemy:
				bulletBelongsTo = 3;
				bulletBelongsToString = "Enemy";
				break;
			default:
				bulletBelongsTo = 4;
				bulletBelongsToString = "Nobody";
				break;
		}

		//set bullettype
		switch (bulletType){
		case BulletType.Bullet:
			bulletTypeInt = 1;
			break;
		case BulletType.Rocket:
			bulletTypeInt = 2;
			break;
		case BulletType.Grenade:
			bulletTypeInt = 3;
			break;
		case BulletType.Flame:
			bulletTypeInt = 4;
			break;
		case BulletType.Knife:
			bulletTypeInt = 5;
			break;
		case BulletType.Mine:
			bulletTypeInt = 6;
			break;
		default:
			bulletTypeInt = 7;
			break;
		}
		
		
		// Only enemy bullets are scaled by the saved difficulty: 4 gives ×1.5, 3 gives ×1.15, 1
		// gives ×0.5, and anything else gives ×0.75. That last case covers 2 and also the 0 that
		// GetInt returns when no difficulty was ever saved. For example, a 20-speed enemy bullet
		// on easy flies at 10.
		if (bulletBelongsToString == "Enemy"){
			currentDifficulty = PlayerPrefs.GetInt("difficulty");
			if (currentDifficulty == 4)
			{//impossible
				Speed = Speed * 1.5f;
			}
			else if (currentDifficulty == 3)
			{//hard
				Speed = Speed * 1.15f;
			}
			else if (currentDifficulty == 1)
			{//easy
				Speed = Speed * 0.5f;
			}
			else
			{//medium
				Speed = Speed * 0.75f;
			}
		}
	}
	
	
	/// <summary>
	/// Rebuilds bulletBelongsToString from bulletBelongsTo using the same mapping as Awake.
	/// </summary>
	void WhosBulletHit(){
	
		if (bulletBelongsTo == 1){
			bulletBelongsToString = "Player";
		}else if (bulletBelongsTo == 2){
			bulletBelongsToString = "Sidekick";
		}else if (bulletBelongsTo == 3){
			bulletBelongsToString = "Enemy";
		}else{
			bulletBelongsToString = "Nobody";
		}
	}	
	
	void WhatTypeOfBullet(){
		if (bulletTypeInt == 1){
		}else if(bulletTypeInt == 2){
		}else if(bulletTypeInt == 3){
		}else if(bulletTypeInt == 4){
		}else if(bulletTypeInt == 5){
		}else if(bulletTypeInt == 6){
		}
	}
	
	void Update () {
		// Distance covered this frame; for example, speed 20 over a 0.02 s frame is 0.4 units. A
		// zero or negative speed skips both the raycast and the move.
		var distance = Speed * Time.deltaTime;
		if (distance > 0) {
			var hit = new RaycastHit();
			// The ray reaches only as far as this frame's step, so a hit means the bullet would
			// reach that collider during this move. A grenade never takes this branch, so it
			// always moves and leaves damage to OnTriggerEnter.
			if (Physics.Raycast(transform.position, transform.up, out hit, distance, layerMask) && !isGrenade) {
					var damageable = (Damageable) hit.collider.gameObject.GetComponent(typeof(Damageable));
				if (damageable != null) {
							// The bonus is applied before TakeDamage so the first player hit
							// already uses the raised damageInflicted.
							SetPlayerSkillPointBonuses();
							damageable.TakeDamage(hit.point, transform.up * speed, damageInflicted, bulletBelongsToString, bulletTypeInt);

					//======================================================collect stats
						if (hit.collider.CompareTag("Enemy")){
							if (bulletBelongsTo == 1){ //player shot
								if(bulletTypeInt == 1){ //this is a bullet
									LevelControl.IncrementPlayerBulletsHitTotal();
								}else if (bulletTypeInt == 2){
									LevelControl.IncrementPlayerRocketsHitTotal();
								}else if (bulletTypeInt == 3){
									LevelControl.IncrementPlayerGrenadesHitTotal();
								}else if (bulletTypeInt == 4){
									LevelControl.IncrementPlayerFlamesHitTotal();
								}else if (bulletTypeInt == 5){
									LevelControl.IncrementPlayerKnifeHitTotal();
								}
								
							}else if(bulletBelongsTo == 2){ //sidekick shot
								if(bulletTypeInt == 1){ //this is a bullet
									LevelControl.IncrementSidekickBulletsHitTotal();
								}else if (bulletTypeInt == 2){
									LevelControl.IncrementSidekickRocketsHitTotal();
								}else if (bulletTypeInt == 3){
									LevelControl.IncrementSidekickGrenadesHitTotal();
								}else if (bulletTypeInt == 4){
									LevelControl.IncrementSidekickFlamesHitTotal();
								}else if (bulletTypeInt == 5){
									LevelControl.IncrementSidekickKnifeHitTotal();
								}
							}
						}else if(hit.collider.CompareTag("Player") || hit.collider.CompareTag("Sidekick")){
							if (bulletBelongsTo == 3){ //enemy shot
								if(bulletTypeInt == 1){ //this is a bullet
									LevelControl.IncrementEnemyBulletsHitTotal();
								}else if (bulletTypeInt == 2){
									LevelControl.IncrementEnemyRocketsHitTotal();
								}else if (bulletTypeInt == 3){
									LevelControl.IncrementEnemyGrenadesHitTotal();
								}else if (bulletTypeInt == 4){
									LevelControl.IncrementEnemyFlamesHitTotal();
								}else if (bulletTypeInt == 5){
									LevelControl.IncrementEnemyKnifeHitTotal();
								}
								
							}
						}
						//======================================================
				}
				
					// A bullet set to survive enemy hits is neither removed nor moved this frame.
					// While its ray keeps hitting the enemy on later frames, it keeps dealing
					// damage without moving. Any other hit, including walls and props, removes it.
					if(hit.collider.CompareTag("Enemy") && bulletSurvivesEnemyHit){
						//do nothing just bounce off enemy
			
					}else{
									if (tracer)
									{
									}
									
									// The effect is placed one unit toward negative world z from
									// the bullet. A pooled effect comes from the "Projectiles"
									// pool; any other is instantiated and destroyed after
									// waitSecondsBeforeDestroyWallHit seconds.
									if (hitWallFxPrefab != null){
										if(isWallFxPooled){
											//spawn from pool, so particles deactivate when bored
											Transform wallFxSpawned = PoolManager.Pools["Projectiles"].Spawn(hitWallFxPrefab, transform.position - Vector3.forward, Quaternion.identity);
										
										}else{
											//spawn a temp version, Instantiate creates <Clone>
											GameObject instance = Instantiate(hitWallFxPrefab, transform.position - Vector3.forward, Quaternion.identity);
											Destroy(instance.gameObject, waitSecondsBeforeDestroyWallHit);
										}
									}
									// isBulletPooled must match how this bullet was created: a
									// pooled one goes back to the "Projectiles" pool, and any
									// other is destroyed.
									if(isBulletPooled){
										PoolManager.Pools["Projectiles"].Despawn(transform);
									}else{
										Destroy(gameObject);
									}
				
						
						
					
									// Execution continues after the removal call above, so these
									// calls and the door check below still run on this object.
									WhosBulletHit();
									WhatTypeOfBullet();
						}
						
					
						// The door check runs on every hit, including hits on a damageable and
						// hits the bullet survives, and passes the type and owner codes to the
						// door.
						if (hit.collider.CompareTag("Door")){
							hit.collider.gameObject.GetComponent<DoorTouchToOpen>().CheckIfDoorCanBeOpened(bulletTypeInt, bulletBelongsTo);
						}
					
			} else {
				// Nothing was hit within this step, so the bullet advances the full distance along
				// its local up axis.
				transform.Translate(Vector3.up * distance);
				//prevent bullets from drifting during going down the z axis
				transform.Translate(-Vector3.forward * transform.position.z);
			}
		}
		
		//GRENADE STUFF
		if(isGrenade){
			// Fuse phase: time accumulates until it reaches timeUntilGrenadeExplodes. With the
			// default of 1 second at 50 frames per second, that is about 50 frames.
			if(timeUntilGrenadeExplodes > secondsSinceGrenadeThrowBegan){
				secondsSinceGrenadeThrowBegan += Time.deltaTime;
			}else{
				// After the fuse, the first Update finds the collider off, so it switches it on
				// and spawns the explosion effect, opening the window in which OnTriggerEnter can
				// deal blast damage. The next Update finds the collider on and removes the
				// grenade.
				if(gameObject.GetComponent<Collider>().enabled){
					if(isBulletPooled){
					ResetGrenade();
					PoolManager.Pools["Projectiles"].Despawn(transform);
					}else{
					Destroy(gameObject);
					}
				}else{
					gameObject.GetComponent<Collider>().enabled = true;
					if (grenadeExplodeAnimPrefab != null){
						if(isGrenadeExplosionPooled){
							//spawn from pool, so particles deactivate when bored
							Transform explosionFxSpawned = PoolManager.Pools["Projectiles"].Spawn(grenadeExplodeAnimPrefab, transform.position - Vector3.forward, Quaternion.identity);
						
						}else{
							//spawn a temp version, Instantiate creates <Clone>
							GameObject instance = Instantiate(grenadeExplodeAnimPrefab, transform.position - Vector3.forward, Quaternion.identity);
							// A non-pooled explosion effect lives for
							// timeTilGrenadeExplodePrefabDestroyed seconds.
							Destroy(instance.gameObject, timeTilGrenadeExplodePrefabDestroyed);
						}
					}
				
				}
			}
		}
	}
	
	
	/// <summary>
	/// A mine that went through the pool goes back to it; any other is destroyed.
	/// </summary>
	void ExplodeLandmine(){
		// The explosion effect is spawned one unit toward negative world z; a non-pooled copy is
		// destroyed after 1 second.
		if(isLandMineExplodePooled){
			//spawn from pool, so particles deactivate when bored
			Transform mineExplodeFxSpawned = PoolManager.Pools["Projectiles"].Spawn(landMineExplodeAnimPrefab, transform.position - Vector3.forward, Quaternion.identity);				
		}else{
			//spawn a temp version, Instantiate creates <Clone>
			GameObject instance = Instantiate(landMineExplodeAnimPrefab, transform.position - Vector3.forward, Quaternion.identity);
			Destroy(instance.gameObject, 1f);
		}
		if(isBulletPooled){
			PoolManager.Pools["Projectiles"].Despawn(transform);
		}else{
			Destroy(gameObject, 0.000001f);
		}
	}
	
	
	/// <summary>
	/// The skill bonus is applied first so every damage call below already includes it.
	/// </summary>
	void OnCollisionEnter(Collision collisionInfo){
		SetPlayerSkillPointBonuses();
		// Lightning damages objects tagged Enemy here and Prop below. It uses their Sandbag
		// component if present, otherwise GenericEnemy, and passes the collision's relative
		// velocity as the damage direction.
		if(isLightning){
			if(collisionInfo.gameObject.CompareTag("Enemy")){
				var sandbag = collisionInfo.gameObject.GetComponent<Sandbag>();
				if (sandbag) {
					collisionInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}else{
					collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}
			}
		}
		
		if(isLightning){
			if(collisionInfo.gameObject.CompareTag("Prop")){
				var sandbag = collisionInfo.gameObject.GetComponent<Sandbag>();
				if (sandbag) {
					sandbag.TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}else{
					collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}
			}
		}
		
		//check for player, sidekick or enemy contact
		if(isLandMine){
			// A mine reacts only to Player, Sidekick or Enemy contact. Players and sidekicks set
			// it off only when doDamageToPlayer is true, and enemies only when
			// canEnemyStepOnLandMine is true; each path damages the toucher before ExplodeLandmine
			// removes the mine. Contact that matches neither rule leaves the mine in place.
			if(collisionInfo.gameObject.CompareTag("Player") || collisionInfo.gameObject.CompareTag("Sidekick") || collisionInfo.gameObject.CompareTag("Enemy")){
				if(doDamageToPlayer){
					// Damage the player's health
					if(collisionInfo.gameObject.CompareTag("Player")){
						collisionInfo.gameObject.GetComponent<Player>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
						ExplodeLandmine();
					}else if(collisionInfo.gameObject.CompareTag("Sidekick")){
						collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
						ExplodeLandmine();
					}
				}
				
				if(collisionInfo.gameObject.CompareTag("Enemy") && canEnemyStepOnLandMine){
					// Damage the enemy's health
					collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
					ExplodeLandmine();
				}
	
			}
		}
	}
	
	/// <summary>
	/// Unlike OnCollisionEnter, the damage direction here is the other collider's Rigidbody
	/// velocity.
	/// </summary>
	void OnTriggerEnter(Collider colliderInfo){
		SetPlayerSkillPointBonuses();
		// A grenade's collider is switched on only after its fuse runs out, so these grenade
		// branches are the blast. Enemies are damaged when doDamageToEnemy is set, and grenade and
		// knife hits owned by the player or sidekick are counted.
		if(isGrenade){
			if(colliderInfo.gameObject.CompareTag("Enemy")){
				if(doDamageToEnemy){
					var sandbag = colliderInfo.gameObject.GetComponent<Sandbag>();
					if (sandbag) {
						colliderInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
					}else{
						colliderInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
					}
					//collect analytics
					if (bulletBelongsTo == 1){ //player shot
						if(bulletTypeInt == 3){ //this is a grenade
							LevelControl.IncrementPlayerGrenadesHitTotal();
						}else if (bulletTypeInt == 5){
							LevelControl.IncrementPlayerKnifeHitTotal();
						}
					}else if(bulletBelongsTo == 2){ //sidekick shot
						if(bulletTypeInt == 3){ //this is a grenade
							LevelControl.IncrementSidekickGrenadesHitTotal();
						}else if (bulletTypeInt == 5){
							LevelControl.IncrementSidekickKnifeHitTotal();
						}
					}
				}
			}
		}
		
		if(isGrenade){
			if(colliderInfo.gameObject.CompareTag("Prop")){
				var sandbag = colliderInfo.gameObject.GetComponent<Sandbag>();
				if (sandbag) {
					colliderInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}else{
					colliderInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				}
			}
		}
		
		if(isGrenade){
			if(colliderInfo.gameObject.CompareTag("Door")){
				colliderInfo.gameObject.GetComponent<DoorTouchToOpen>().CheckIfDoorCanBeOpened(bulletTypeInt, bulletBelongsTo);
			}
		}
		
		//chain land mines together
		if(isGrenade){
			// The blast also sets off any overlapping land mine whose
			// canLandMineExplodeFromGrenade is true, through that mine's own ExplodeLandmine.
			Bullet tempBullet = colliderInfo.gameObject.GetComponent<Bullet>();
			if(tempBullet != null){
				if(tempBullet.isLandMine){
					if(tempBullet.canLandMineExplodeFromGrenade){
						colliderInfo.gameObject.GetComponent<Bullet>().ExplodeLandmine();
					}
				}
			}
		}
		
		// This check does not depend on isGrenade, so any projectile with doDamageToPlayer hurts
		// the player on trigger contact, and sidekicks too unless they are prisoners. Only
		// enemy-owned grenade and knife hits are counted.
		if(doDamageToPlayer){
			//check for player contact
			if(colliderInfo.gameObject.CompareTag("Player")){
				// Damage the player's health
				colliderInfo.gameObject.GetComponent<Player>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				if (bulletBelongsTo == 3){ //enemy shot
					if(bulletTypeInt == 3){ //this is a grenade
						LevelControl.IncrementEnemyGrenadesHitTotal();
					}else if (bulletTypeInt == 5){
						LevelControl.IncrementEnemyKnifeHitTotal();
					}
				}
			}else if(colliderInfo.gameObject.CompareTag("Sidekick") && (colliderInfo.gameObject.GetComponent<Sidekick>().isPrisoner != true)){
				colliderInfo.gameObject.GetComponent<Sidekick>().TakeDamage(transform.position, colliderInfo.GetComponent<Rigidbody>().velocity, damageInflicted, bulletBelongsToString, bulletTypeInt);
				if (bulletBelongsTo == 3){ //enemy shot
					if(bulletTypeInt == 3){ //this is a grenade
						LevelControl.IncrementEnemyGrenadesHitTotal();
					}else if (bulletTypeInt == 5){
						LevelControl.IncrementEnemyKnifeHitTotal();
					}
				}
			}
		}
	}
}
