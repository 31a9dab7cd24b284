/*
 * Drives the player character: it reads input through InControl to move a SimpleMotor and aim a
 * detached reticule, fires the current weapon from pooled or instantiated projectiles, and takes
 * damage through the Damageable interface. Awake loads per-character skill points and difficulty
 * from PlayerPrefs to set HP and bonuses, and Start then records the default weapon and fire rate.
 * Timed power-ups live in public static fields that Update times out and resets, so they outlive
 * any one instance. Damage flows from TakeDamage through the HP setter, which plays hurt feedback
 * and calls Die at zero; Die breaks the sprites into physics debris and ends the game through
 * LevelControl.
 */
using UnityEngine;
using System.Collections;
using InControl;
using Rotorz.FreeScripts;
using Rotorz.PixelCameraKit;
 
public class Player : MonoBehaviour, Damageable
{
	#region Enums
	
	/// <summary>
	/// Selects how UpdateInput positions the reticule; the mode keeps its last value until the
	/// other input source moves past its 0.2 threshold.
	/// </summary>
	private enum ReticuleMode
	{
		MouseInput,
		AnalogueInput,
	}
	
	#endregion
	
	#region Inspector Settings
	
	/// <summary>
	/// startingHP is the base HP before bonuses; SetPlayerSkillPointBonuses adds the HP skill bonus
	/// into it and Awake scales the result by difficulty.
	/// </summary>
	[Space(0f, order = 0), Header("-------------------- BASIC", order = 1), Space(5f, order = 2)] //---------------------------
	[SerializeField]
	protected int startingHP;
	/// <summary>
	/// Difficulty read from PlayerPrefs in Awake: 4, 3 and 1 pick HP factors of 0.5, 0.8 and 1.5,
	/// and any other value uses 1.2.
	/// </summary>
	private int currentDifficulty;
	[SerializeField] protected float moveSpeed = 8f;
	[SerializeField]
	protected GameObject legacyCharacter;
	/// <summary>
	/// Multiplies the mouse viewport position in UpdateInput before it is converted to a world
	/// point; 1 leaves it unchanged.
	/// </summary>
	[SerializeField]
	protected float ugly64x64JamHack = 1f;
	[SerializeField]
	protected LineRenderer lineRenderer;
	
	/// <summary>
	/// Per-point multipliers that turn the five saved skill levels into bonuses: HP is added to
	/// startingHP, armor is subtracted from each hit, fire rate is a fraction removed from the shot
	/// interval, and the last two are published through the static fields below.
	/// </summary>
	[Space(5f, order = 2), Header("-------------------- SKILL POINT BONUSES", order = 1), Space(10f, order = 0)] //---------------------------
	public int SkillHpPerSkillPoint;
	public float SkillArmorPerSkillPoint;
	public float SkillFireRatePerSkillPoint;
	public float SkillDamagePerSkillPoint;
	public float SkillValorPerSkillPoint;
	private int playerSkill1;
	private int playerSkill2;
	private int playerSkill3;
	private int playerSkill4;
	private int playerSkill5;
	/// <summary>
	/// Each total is skill level times multiplier; the armor and damage totals are truncated to
	/// int, so 3 points at 0.5 armor gives (int)1.5 = 1.
	/// </summary>
	private int playerSkill1TotalBonus;
	private int playerSkill2TotalBonus;
	private float playerSkill3TotalBonus;
	private int playerSkill4TotalBonus;
	private float playerSkill5TotalBonus;
	private int currentPlayerSelected;
	/// <summary>
	/// Written by SetPlayerSkillPointBonuses so the bonuses can be read without a Player reference;
	/// playerBonusesHaveBeenSetup turns true after the first call and nothing here clears it.
	/// </summary>
	public static int playerSkill4TotalBonusForBullets = 0;
	public static float playerSkill5TotalBonusForSidekicks = 0;
	public static bool playerBonusesHaveBeenSetup = false;
	
	[Space(5f, order = 2), Header("-------------------- SPAWN POINTS", order = 1), Space(10f, order = 0)] //---------------------------
	[SerializeField]
	protected ParticleSystem muzzleSmoke;
	[SerializeField]
	protected Transform bulletSpawnPointLeft;
	[SerializeField]
	protected Transform bulletSpawnPointLeftCenter;
	[SerializeField]
	protected Transform bulletSpawnPoint;
	[SerializeField]
	protected Transform bulletSpawnPointRightCenter;
	[SerializeField]
	protected Transform bulletSpawnPointRight;
	[SerializeField]
	protected Transform bloodSpawnPoint;
	[SerializeField]
	protected Transform brassSpawnPoint;
	
	[Space(5f, order = 2), Header("-------------------- PREFABS", order = 1), Space(10f, order = 0)] //---------------------------
	[SerializeField]
	protected bool isBloodPrefabPooled;
	[SerializeField]
	protected GameObject bloodPrefab;
	[SerializeField]
	protected bool isDeathPrefabPooled;
	[SerializeField]
	protected GameObject deathPrefab;
	[SerializeField]
	protected GameObject brassBit;
	
	[Space(5f, order = 2), Header("-------------------- SOUND FX", order = 1), Space(10f, order = 0)] //---------------------------
	[SerializeField]
	protected AudioClip[] hurtSFX;
	[SerializeField]
	protected AudioSource hurtSource;
	
	[Space(5f, order = 2), Header("-------------------- TOUCH DAMAGE", order = 1), Space(10f, order = 0)] //---------------------------
	public static int maxHP;
	[SerializeField]
	protected int damageInflictedOnTouch;
	[SerializeField]
	protected float timeObjectTurnsRedOnTakeDamage = 0.05f;
    /// <summary>
    /// Grows only while damageInflictedOnTouch is above 0; the collision handlers deal touch damage
    /// once it exceeds damageInterval and then set it back to 0.
    /// </summary>
    private float secondsSinceLastDamage;
	public float damageInterval = 2f;
	
	/// <summary>
	/// Timed power-up state. Each group has a flag, a length and an elapsed counter; Update adds
	/// Time.deltaTime to the counter until it reaches the length, then clears the flag and resets
	/// the group. Being static, these values persist across Player instances.
	/// </summary>
	public static bool rapidFireEnabled = false;
    public static float lengthOfRapidFireInSeconds = 0f;
    public static float secondsSinceRapidFireBegan = 0;
	/// <summary>
	/// Divides the shot interval while rapid fire is on: fireRate 0.5 with a rate of 2 gives a shot
	/// every 0.25 s.
	/// </summary>
	public static float adjustableFireRate = 1f;
	public static bool rapidSpeedEnabled = false;
    public static float lengthOfRapidSpeedInSeconds = 0f;
    public static float secondsSinceRapidSpeedBegan = 0;
	public static float adjustableSpeedRate = 1f;
	public static bool invincibilityEnabled = false;
    public static float lengthOfInvincibilityInSeconds = 0f;
    public static float secondsSinceInvincibilityBegan = 0;
	public static bool playerScaleEnabled = false;
    public static float lengthOfPlayerScaleInSeconds = 0f;
    public static float secondsSincePlayerScaleBegan = 0;
	/// <summary>
	/// Applied to x and y on the first frame of the scale power-up; z always takes
	/// defaultPlayerScale.
	/// </summary>
	public static float newPlayerScale = 1.0f;
	public static float defaultPlayerScale = 1.0f;
	public static bool changeWeaponEnabled = false;
    public static float lengthOfChangeWeaponInSeconds = 0f;
    public static float secondsSinceChangeWeaponBegan = 0;
		
	/// <summary>
	/// Time.time before which no further shot is fired.
	/// </summary>
	private float nextFire;
	
	[Header("-------------------- WEAPONS", order = 1), Space(5f, order = 2)] //---------------------------
	[Space(10f, order = 0)]
	public WeaponType weaponType;
	/// <summary>
	/// Inspector weapon captured by SetPlayerWeapon; currentWeaponType returns to it when the
	/// weapon power-up expires.
	/// </summary>
	private WeaponType defaultWeaponType;
	/// <summary>
	/// The weapon that setFireRate and Fire actually read; static, so it is shared across the class
	/// rather than held per instance.
	/// </summary>
	public static WeaponType currentWeaponType;
	
	[SerializeField] protected Bullet bulletPrefab;
	[SerializeField] protected AudioSource gunFireSFX;
	[Space(10f, order = 0)]
	public float gunFireRate = 0.5f;
	public float gunKickBack = 0.1f;
	
	[SerializeField] protected Bullet machineGunBulletPrefab;
	[SerializeField] protected AudioSource machineGunFireSFX;
	[Space(10f, order = 0)]
	public float machineGunFireRate = 0.1f;
	public float machineGunKickBack = 0.1f;
	
	[SerializeField] protected Bullet shotgunBulletPrefab;
	[SerializeField] protected AudioSource shotgunFireSFX;
	[Space(10f, order = 0)]
	public float shotgunFireRate = 0.5f;
	public float shotgunKickBack = 0.2f;
	
	[SerializeField] protected Bullet superShotgunBulletPrefab;
	[SerializeField] protected AudioSource superShotgunFireSFX;
	[Space(10f, order = 0)]
	public float superShotgunFireRate = 0.5f;
	public float superShotgunKickBack = 0.3f;
	
	[SerializeField] protected Bullet rocketLauncherBulletPrefab;
	[SerializeField] protected AudioSource rocketLauncherFireSFX;
	[Space(10f, order = 0)]
	public float rocketLauncherFireRate = 0.5f;
	public float rocketLauncherKickBack = 0.1f;
	
	[SerializeField] protected Bullet flamethrowerBulletPrefab;
	[SerializeField] protected AudioSource flamethrowerFireSFX;
	[Space(10f, order = 0)]
	public float flamethrowerFireRate = 0.1f;
	public float flamethrowerKickBack;
	/// <summary>
	/// Half-angle in degrees of the random Z rotation added to each flame; the grenade and
	/// lightning arcs work the same way.
	/// </summary>
	public float flameArc = 30f;

	[SerializeField] protected Bullet grenadeBulletPrefab;
	[SerializeField] protected AudioSource grenadeFireSFX;
	[Space(10f, order = 0)]
	public float grenadeFireRate = 0.5f;
	public float grenadeKickBack = 0.1f;
	public float grenadeArc = 30f;
	
	[SerializeField] protected Bullet lightningBulletPrefab;
	[SerializeField] protected AudioSource lightningFireSFX;
	[Space(10f, order = 0)]
	public float lightningFireRate = 0.5f;
	public float lightningKickBack = 0.1f;
	public float lightningArc = 15f;
	
	[SerializeField] protected Bullet knifeBulletPrefab;
	[SerializeField] protected AudioSource knifeFireSFX;
	[Space(10f, order = 0)]
	public float knifeFireRate = 0.1f;
	public float knifeKickBack;
	
	[SerializeField]
	protected Bullet chainsawBulletPrefab;
	[SerializeField] protected AudioSource chainsawFireSFX;
	[Space(10f, order = 0)]
	public float chainsawFireRate = 0.25f;
	public float chainsawKickBack;
	
	[Space(5f, order = 2), Header("-------------------- RETICLE", order = 1), Space(10f, order = 0)] //---------------------------
	[SerializeField]
	protected Transform reticule;
	/// <summary>
	/// Scales the whole mouse-derived world point, x, y and z, before the offset from the player is
	/// taken.
	/// </summary>
	public float reticleMultiplier = 1f;
	/// <summary>
	/// Depth the reticule is forced to on every frame.
	/// </summary>
	public float reticleZ = -1f;
	public float lineLength = 8f;
	
	/// <summary>
	/// Right-stick magnitude needed before the reticule moves in analogue mode; between 0.2 and
	/// this value the mode switches but the reticule stays still.
	/// </summary>
	[SerializeField]
	private float _minimumAnalogueThreshold = 0.35f;
	/// <summary>
	/// Radius that the analogue reticule offset is clamped to.
	/// </summary>
	[SerializeField]
	private float _maximumAnalogueDistanceToReticule = 4f;
	/// <summary>
	/// Units per second the analogue reticule moves at full stick deflection.
	/// </summary>
	[SerializeField]
	private float _analogueReticuleMovementSpeed = 100f;
	
	/// <summary>
	/// Multiplies the smaller viewport dimension to give the mouse-mode radius limit.
	/// </summary>
	[SerializeField]
	private float _finalMouseLimiter = 1.4f;
	
	#endregion
	
	#region Private Fields&Properties
	
	/// <summary>
	/// Set on the first Die call so the debris, death effect and game over happen once, even if HP
	/// is set to 0 again.
	/// </summary>
	private bool stopDoingThis;
	/// <summary>
	/// Velocity of the most recent damaging hit; Die scales it by 10 to push the debris.
	/// </summary>
	protected Vector3 lastDamageVelocity;
	
	protected int _hp;
	protected Animator animator;
	
	private ReticuleMode _reticuleMode;
	/// <summary>
	/// Reticule position relative to the player in the XY plane; it is kept between frames, which
	/// is what lets analogue aiming accumulate stick movement.
	/// </summary>
	private Vector2 _reticuleOffset;
	
	private SimpleMotor _motor;
	
	#endregion
	
	#region Properties
	
	/// <summary>
	/// Last Player whose Awake ran; SetPlayerWeapon and other static access go through it, so it
	/// must be set before those are used.
	/// </summary>
	private static Player s_Current;
	public static Player Current { get { return s_Current; } }
	
	public Transform ReticuleTransform { get { return reticule; } }
	
	#endregion
	
	#region Public Methods

    /// <summary>
    /// Damage is ignored while invincibility is on, the level is complete or the main camera's
    /// CameraMovement reports it is moving. The armor bonus is subtracted first: a 10-point hit
    /// with 3 armor deals 7, and a hit of 3 or less does nothing at all, not even blood.
    /// whatTypeOfBullet selects which LevelControl death counter goes up and which game-over text
    /// is shown.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage="Nobody", int whatTypeOfBullet=0)
    {
		// Looks up the object tagged MainCamera on every call, so that object must exist and carry
		// a CameraMovement.
		if (!invincibilityEnabled && !LevelControl.isLevelComplete
			&& !GameObject.FindWithTag("MainCamera").GetComponent<CameraMovement>().IsMoving)
        {
            damageReceived = damageReceived - playerSkill2TotalBonus;
            if (damageReceived > 0)
            {
                // Blood comes from the Projectiles pool when pooled; otherwise it is instantiated
                // and destroyed after one second.
                if (isBloodPrefabPooled == true)
                {	
                    Transform deathFx = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bloodPrefab, bloodSpawnPoint.position, bloodSpawnPoint.rotation);
                }
				else
				{
                	GameObject deathFx = Instantiate(bloodPrefab, bloodSpawnPoint.position, bloodSpawnPoint.rotation);
					Destroy(deathFx.gameObject, 1f);
				}
                
                
                lastDamageVelocity = velocity;
				
				// Clamps at zero: 5 HP hit for 8 gives -3 and stores 0. Assigning through the HP
				// property plays the hurt sound and flash and, at zero, calls Die before the
				// counters below are updated.
				int whatsLeft = HP - damageReceived;
				
				if(whatsLeft < 0)
		        {
		            HP = 0;
		        }
		        else
		        {
		            HP = whatsLeft;
		        }
		        if (HP <= 0)
		        {
		            Debug.Log("Killed by " + whoDidTheDamage);
					// Codes 0 to 7 map to the touch, bullet, rocket, grenade, flame, knife, mine
					// and explosion death counters; any other code records no death counter but
					// still sets the game-over text.
					if(whatTypeOfBullet == 0)
					{
						LevelControl.IncrementPlayerDeathsByEnemyTouchTotal();
					}
					else if(whatTypeOfBullet == 1)
					{
						LevelControl.IncrementPlayerDeathsByBulletTotal();
					}
					else if(whatTypeOfBullet == 2)
					{
						LevelControl.IncrementPlayerDeathsByRocketsTotal();
					}
					else if(whatTypeOfBullet == 3)
					{
						LevelControl.IncrementPlayerDeathsByGrenadesTotal();
					}
					else if(whatTypeOfBullet == 4)
					{
						LevelControl.IncrementPlayerDeathsByFlamesTotal();
					}
					else if(whatTypeOfBullet == 5)
					{
						LevelControl.IncrementPlayerDeathsByKnifeTotal();
					}
					else if(whatTypeOfBullet == 6)
					{
						LevelControl.IncrementPlayerDeathsByMineTotal();
					}
					else if(whatTypeOfBullet == 7)
					{
						LevelControl.IncrementPlayerDeathsByExplosionTotal();
					}
		            LevelControl.SetGameOverText(whatTypeOfBullet);
		            // Only when the source string is exactly "Enemy" does an enemy kill counter
		            // also go up, and only for codes 0 to 5.
		            if(whoDidTheDamage == "Enemy")
					{
						if(whatTypeOfBullet == 0)
						{
							LevelControl.IncrementEnemyTouchedKillsTotal();
						}
						else if(whatTypeOfBullet == 1)
						{
							LevelControl.IncrementEnemyBulletsKillsTotal();
						}
						else if(whatTypeOfBullet == 2)
						{
							LevelControl.IncrementEnemyRocketsKillsTotal();
						}
						else if(whatTypeOfBullet == 3)
						{
							LevelControl.IncrementEnemyGrenadesKillsTotal();
						}
						else if(whatTypeOfBullet == 4)
						{
							LevelControl.IncrementEnemyFlamesKillsTotal();
						}
						else if(whatTypeOfBullet == 5)
						{
							LevelControl.IncrementEnemyKnifeKillsTotal();
						}
					}
		        }
            }
			
        }
		
    }
	
	/// <summary>
	/// Any decrease plays a random clip from hurtSFX and starts flashHurt; the stored value never
	/// drops below 0, and reaching 0 calls Die. This also runs for Awake's first assignment, so a
	/// difficulty-scaled HP that truncates to 0 kills the player at once.
	/// </summary>
	public int HP
	{
		get
		{
			return _hp;
		}
		set
		{
			if (value < _hp)
			{
				// Random.Range with int arguments excludes the upper bound, so any index from 0 to
				// Length-1 can be chosen.
				hurtSource.clip = hurtSFX[Random.Range(0, hurtSFX.Length)];
				hurtSource.Play();
				
				StartCoroutine (flashHurt());
                
			}
			
			_hp = Mathf.Max(0, value);
			
			if (_hp == 0)
			{
				Die ();
			}
		}
	}
	
	/// <summary>
	/// Blinks the child sprites red five times: each cycle holds red for
	/// timeObjectTurnsRedOnTakeDamage seconds and then white for 0.033 s, about 0.415 s in total
	/// with the default 0.05. Sprites tagged DestroyThisBodyPartOnDeath are left untouched, and the
	/// rest end up white rather than at their earlier colour.
	/// </summary>
	protected IEnumerator flashHurt()
    {
        // The renderer list is taken once at the start, so sprites added during the flash are not
        // affected.
        SpriteRenderer[] spriteRendererComponents = this.GetComponentsInChildren<SpriteRenderer>();
        int x = 0;
        while(x<5)
        {
            foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) 
            {
				if(!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath"))
				{
                	spriteRenderer.color = Color.red;
				}
            }
            yield return new WaitForSeconds(timeObjectTurnsRedOnTakeDamage);
            foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) 
            {
				if(!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath"))
				{
                	spriteRenderer.color = Color.white;
				}
            }
            yield return new WaitForSeconds(0.033f);
            x++;
        }
    }
	
	/// <summary>
	/// Clears the weapon, rapid fire, invincibility and rapid speed lengths and all keys on every
	/// call, before the once-only guard.
	/// </summary>
	protected void Die ()
	{
		//resetting powerup vars
		lengthOfChangeWeaponInSeconds = 0;
        lengthOfRapidFireInSeconds = 0;
		lengthOfInvincibilityInSeconds = 0;
		lengthOfRapidSpeedInSeconds = 0;
		
		KeyInventory.ResetAllKeys();
		
		if(!stopDoingThis)
		{
			stopDoingThis = true;
			Debug.Log("------------------DIED!");
			// The death effect is placed one unit along -Z from the player.
			GameObject deathFX = Instantiate(deathPrefab, transform.position-Vector3.forward, Quaternion.identity);
			CameraController.AddScreenShakeOverTime(0.5f, 1f);
			
			//pulverize player
			foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>()) 
	        {
				// Each child sprite without a Shadow component is unparented first, so it survives
				// Destroy(gameObject) below as a loose rigidbody.
				if(!spriteRenderer.GetComponent<Shadow>())//don't pulverize the shadow!
				{
					
		            //dissociate from parents
		            spriteRenderer.transform.parent = null;
		            
		            //turn visual into a physics object
		            spriteRenderer.gameObject.AddComponent(typeof(SphereCollider));
		            Rigidbody rigidbody = (Rigidbody)spriteRenderer.gameObject.AddComponent(typeof(Rigidbody));
					rigidbody.gameObject.layer = LayerMask.NameToLayer ("Brass"); //set the body parts to brass layers so they won't bump into eachother
					rigidbody.angularDrag = 1;
					// Only rotation about Z stays free, so the parts spin flat in the plane.
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					
		            //apply force based on the last damager
		            rigidbody.AddForce((Random.onUnitSphere * 100) + (lastDamageVelocity * 10f));
		            
		            //red sprite
		            spriteRenderer.color = Color.red;
					
				}
	        }
	        // Destroy takes effect at the end of the frame, so the static writes and the GameOver
	        // call below still run.
	        Destroy(gameObject);
	        
	        // Rapid fire left on with a tiny rate makes the shot interval very long: fireRate 0.5
	        // / 0.000666 is about 751 s. These statics stay set after this object is gone, and the
	        // next Player's Awake clears only rapidFireEnabled.
	        rapidFireEnabled = true;
		    adjustableFireRate = 0.000666f;
		    lengthOfRapidFireInSeconds = 666f;
	        
			LevelControl.GameOver();
		}
	}
	
	/// <summary>
	/// Hides the system cursor while the player is enabled; OnDisable shows it again when the
	/// player is disabled or destroyed.
	/// </summary>
	private void OnEnable ()
	{
		Cursor.visible = false;
	}
	
	private void OnDisable ()
	{
		Cursor.visible = true;
	}
	
	#endregion
	
	/// <summary>
	/// Reads the selected character index, then that character's five skill levels from keys built
	/// as "player" + index + "SkillN"; a missing key reads as 0. For example, skill 1 at 2 with 5
	/// HP per point adds 10 to startingHP. Each call adds the HP bonus again, so two calls add it
	/// twice; Awake calls it once.
	/// </summary>
	public void SetPlayerSkillPointBonuses()
	{
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
		playerSkill1 = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill1");
		playerSkill2 = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill2");
		playerSkill3 = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill3");
		playerSkill4 = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill4");
		playerSkill5 = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill5");
		
		Debug.Log("playerSkill5 = " + playerSkill5);
		
		playerSkill1TotalBonus = playerSkill1 * SkillHpPerSkillPoint;
		playerSkill2TotalBonus = (int)(playerSkill2 * SkillArmorPerSkillPoint);
		playerSkill3TotalBonus = (playerSkill3 * SkillFireRatePerSkillPoint);
		playerSkill4TotalBonus = (int)(playerSkill4 * SkillDamagePerSkillPoint);
		playerSkill5TotalBonus = playerSkill5 * SkillValorPerSkillPoint;
		
		Debug.Log("playerSkill5TotalBonus = " + playerSkill5TotalBonus);
		
		//Update them now that they've been loaded...there shouldn't be a conflict as the only time it's used it's in time for what it should be used for
		startingHP = startingHP + playerSkill1TotalBonus;
		playerSkill4TotalBonusForBullets = playerSkill4TotalBonus;
		playerSkill5TotalBonusForSidekicks = playerSkill5TotalBonus;
		playerBonusesHaveBeenSetup = true;
		Debug.Log("Player Bonuses have been setup!");
	}
	
	/// <summary>
	/// Shortens the interval by the bonus fraction: 0.5 with a 0.1 bonus becomes 0.45. It works on
	/// the current fireRate, so it must follow a fresh assignment from setFireRate or the reduction
	/// compounds.
	/// </summary>
	private void AddFireRateBonus()
	{
		fireRate = fireRate - (fireRate*(playerSkill3TotalBonus));
	}
	
	#region Unity Lifecycle
	
	/// <summary>
	/// Registers this instance as Current and applies skill bonuses before HP is computed, so the
	/// HP bonus is included. It then scales startingHP by difficulty into both HP and the static
	/// maxHP: startingHP 100 plus a 10-point bonus on hard gives (int)(110 * 0.8) = 88.
	/// </summary>
	private void Awake ()
	{
		s_Current = this;

		_motor = GetComponent<SimpleMotor>();
		
		SetPlayerSkillPointBonuses();
		
		currentDifficulty = PlayerPrefs.GetInt("difficulty");
		if(currentDifficulty == 4)//insane
		{
			HP = (int)(startingHP*0.5f);
			maxHP = (int)(startingHP*0.5f);
		}
		else if(currentDifficulty == 3)//hard
		{
			HP = (int)(startingHP*0.8f);
			maxHP = (int)(startingHP*0.8f);
		}
		else if(currentDifficulty == 1)//easy
		{
			HP = (int)(startingHP*1.5f);
			maxHP = (int)(startingHP*1.5f);
		}
		else//medium, given any surprises
		{
			HP = (int)(startingHP*1.2f);
			maxHP = (int)(startingHP*1.2f);
		}
		Debug.Log("Adjusted Player HP=" + HP);
		
		//reset rapidfire
		rapidFireEnabled = false;
	}
	
	/// <summary>
	/// Start follows Awake, so s_Current is already set when SetPlayerWeapon reads it.
	/// </summary>
	private void Start ()
	{
		animator = GetComponent<Animator>();
		
		// Unparented so the player's movement and rotation do not carry the reticule; UpdateInput
		// places it in world space every frame.
		reticule.parent = null;
		
		SetPlayerWeapon();
		
	}
	
	/// <summary>
	/// Copies Current's Inspector weaponType into the default and current weapon slots and
	/// recomputes fireRate; it throws a NullReferenceException if no Player has run Awake.
	/// </summary>
	public static void SetPlayerWeapon ()
	{
		Debug.Log(s_Current.weaponType);
		s_Current.defaultWeaponType = s_Current.weaponType;
		currentWeaponType = s_Current.weaponType;
		Debug.Log("DefaultWeaponType=" + s_Current.defaultWeaponType);
		s_Current.setFireRate();
	}
	
	/// <summary>
	/// Resets fireRate from the current weapon's base rate and then applies the skill bonus, so
	/// repeated calls never stack the bonus. An unknown weapon logs an error and keeps the previous
	/// fireRate, which still gets the bonus applied again.
	/// </summary>
	private void setFireRate ()
	{
		switch (currentWeaponType) {
		case WeaponType.Gun:
			fireRate = gunFireRate;
			break;
		case WeaponType.MachineGun:
			fireRate = machineGunFireRate;
			break;
		case WeaponType.Shotgun:
			fireRate = shotgunFireRate;
			break;
		case WeaponType.SuperShotgun:
			fireRate = superShotgunFireRate;
			break;
		case WeaponType.RocketLauncher:
			fireRate = rocketLauncherFireRate;
			break;
		case WeaponType.Flamethrower:
			fireRate = flamethrowerFireRate;
			break;
		case WeaponType.Grenade:
			fireRate = grenadeFireRate;
			break;
		case WeaponType.Lightning:
			fireRate = lightningFireRate;
			break;
		case WeaponType.Knife:
			fireRate = knifeFireRate;
			break;
		case WeaponType.Chainsaw:
			fireRate = chainsawFireRate;
			break;
		default:
			Debug.LogError(string.Format("Unexpected gun type '{0}.", currentWeaponType));
			break;
		}
		
		AddFireRateBonus();
	}
	
	/// <summary>
	/// Seconds between shots for the current weapon after the skill bonus; only setFireRate and
	/// AddFireRateBonus write it.
	/// </summary>
	private float fireRate = 0.5f;
	
	/// <summary>
	/// A left-stick magnitude at or below 0.4 counts as no input and sets the target speed to 0;
	/// above it, the motor gets a target velocity of stick times moveSpeed.
	/// </summary>
	private void FixedUpdate ()
	{
		InputDevice inputDevice = InputManager.ActiveDevice;
		
		Vector2 moveVector = inputDevice.LeftStick.Value;
		
		if (moveVector.magnitude > 0.4f)
		{
			_motor.TargetVelocity = moveVector * moveSpeed;
		}
		else
		{
			_motor.TargetSpeed = 0;
		}
		
		// While rapid speed is on, the motor's target speed is multiplied by adjustableSpeedRate
		// on each physics step.
		if(rapidSpeedEnabled)
		{
			_motor.TargetSpeed = _motor.TargetSpeed * adjustableSpeedRate;
		}
		
		animator.SetBool(AnimatorPropertyKeys.Moving, _motor.IsMoving);
		// Angular velocity is zeroed so collisions cannot spin the body; facing comes only from
		// UpdateInput.
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
		// Play walk legs animation.
		if (_motor.IsMoving)
		{
			// The legacy animation is optional: walking takes priority over attacking, and Run
			// replaces Walk during rapid speed.
			if (legacyCharacter != null)
				legacyCharacter.GetComponent<Animation>().CrossFade(rapidSpeedEnabled ? "Run" : "Walk");
		}
		else if (inputDevice.Action1.IsPressed || inputDevice.LeftTrigger.IsPressed || inputDevice.RightTrigger)
		{
			if (legacyCharacter != null)
				legacyCharacter.GetComponent<Animation>().CrossFade("Dagger Strike 1");
		}
		else
		{
			if (legacyCharacter != null)
				legacyCharacter.GetComponent<Animation>().CrossFade("Idle");
		}
		
	}
	
	/// <summary>
	/// Draws the aim line, fires while any fire input is held and the cooldown has passed, advances
	/// the touch-damage and power-up timers, then aims through UpdateInput.
	/// </summary>
	private void Update ()
	{
		InputDevice inputDevice = InputManager.ActiveDevice;
		
		// Set aim line with angle to target.
		lineRenderer.SetPosition(0, lineRenderer.transform.position);
		// The line runs lineLength units along the player's local up axis, the same axis used for
		// camera kick.
		lineRenderer.SetPosition(1, lineRenderer.transform.position + transform.up * lineLength);
		
		if (inputDevice.Action1.IsPressed || inputDevice.LeftTrigger.IsPressed || inputDevice.RightTrigger.IsPressed)
		{
			// setFireRate runs before each shot, so a weapon change from the power-up takes effect
			// on the next shot. Example: at Time.time 10 with fireRate 0.45, nextFire becomes
			// 10.45; with rapid fire at rate 3 it becomes 10.15.
			if (Time.time > nextFire)
			{
				setFireRate();
				
                if(rapidFireEnabled)
                {
                    nextFire = Time.time + fireRate/adjustableFireRate;
                }
                else
                {
                    nextFire = Time.time + fireRate;
                }
                Fire();
			}
		}
		
		
		
		// Without touch damage this timer stays at 0, so the collision handlers never pass their
		// interval check.
		if(damageInflictedOnTouch > 0)
		{
			secondsSinceLastDamage = secondsSinceLastDamage + Time.deltaTime;
		}
		
		// When they expire, rapid speed and rapid fire restore their rate to 1, reset elapsed time
		// to 0 and set their length back to 5.
		if(rapidSpeedEnabled)
		{
			if(lengthOfRapidSpeedInSeconds > secondsSinceRapidSpeedBegan)
			{
				secondsSinceRapidSpeedBegan = secondsSinceRapidSpeedBegan + Time.deltaTime;
			}
			else
			{
				rapidSpeedEnabled = false;
				adjustableSpeedRate = 1.0f;
                lengthOfRapidSpeedInSeconds = 5f;
                secondsSinceRapidSpeedBegan = 0;
			}
		}
		if(rapidFireEnabled)
		{
			if(lengthOfRapidFireInSeconds > secondsSinceRapidFireBegan)
			{
				secondsSinceRapidFireBegan = secondsSinceRapidFireBegan + Time.deltaTime;
			}
			else
			{
				rapidFireEnabled = false;
				adjustableFireRate = 1.0f;
                lengthOfRapidFireInSeconds = 5f;
                secondsSinceRapidFireBegan = 0;
			}
		}
		// When invincibility ends, the first object found with the Damager tag is destroyed, and
		// the length and elapsed time return to 0.
		if(invincibilityEnabled)
		{
			if(lengthOfInvincibilityInSeconds > secondsSinceInvincibilityBegan)
			{
				secondsSinceInvincibilityBegan = secondsSinceInvincibilityBegan + Time.deltaTime;
			}
			else
			{
				invincibilityEnabled = false;
                //take control of the damager!
                GameObject Damager = GameObject.FindWithTag("Damager");
				Destroy(Damager);
                lengthOfInvincibilityInSeconds = 0;
                secondsSinceInvincibilityBegan = 0;
			}
		}
		if(playerScaleEnabled)
		{
			// Elapsed time equal to 0 marks the first frame, so the new scale is applied once when
			// the power-up starts.
			if(secondsSincePlayerScaleBegan == 0)
			{
				transform.localScale = new Vector3(newPlayerScale, newPlayerScale, defaultPlayerScale);
			}
			if(lengthOfPlayerScaleInSeconds > secondsSincePlayerScaleBegan)
			{
				secondsSincePlayerScaleBegan = secondsSincePlayerScaleBegan + Time.deltaTime;
			}
			else
			{
				transform.localScale = new Vector3(defaultPlayerScale, defaultPlayerScale, defaultPlayerScale);
				playerScaleEnabled = false;
				newPlayerScale = 1.0f;
                lengthOfPlayerScaleInSeconds = 5f;
                secondsSincePlayerScaleBegan = 0;
			}
		}
		// When the weapon power-up ends, the weapon reverts to defaultWeaponType, and setFireRate
		// picks up the matching rate on the next shot.
		if(changeWeaponEnabled)
		{
			if(lengthOfChangeWeaponInSeconds > secondsSinceChangeWeaponBegan)
			{
				secondsSinceChangeWeaponBegan = secondsSinceChangeWeaponBegan + Time.deltaTime;
			}
			else
			{
				currentWeaponType = defaultWeaponType;
				changeWeaponEnabled = false;
                lengthOfChangeWeaponInSeconds = 0f;
                secondsSinceChangeWeaponBegan = 0;
			}
		}
		
		
		UpdateInput();
		
	}
	
	/// <summary>
	/// Chooses the aim source, computes and clamps the reticule offset from the player, places the
	/// reticule at the forced depth and turns the player toward the rotation that
	/// TransformExt.GetLookAt2DRotation returns for it.
	/// </summary>
	private void UpdateInput ()
	{
		InputDevice inputDevice = InputManager.ActiveDevice;
		
		// Mouse movement over 0.2 on either axis takes priority over the stick; if neither moves,
		// the previous mode is kept.
		if (Mathf.Abs(Input.GetAxis ("Mouse X")) > 0.2f || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.2f)
		{
			_reticuleMode = ReticuleMode.MouseInput;
		}
		else if (inputDevice.RightStick.Value.magnitude > 0.2f)
		{
			_reticuleMode = ReticuleMode.AnalogueInput;
		}

		// To account for the screen aspect ratio, we need to see which is smalle
		// between the world width and the world height gotten from the camera's viewport.
		// This is the distance that will be used to measure the maximum distance from the 
		// player when using mouse aiming.
		Vector2 viewportDimensions = PixelCamera.MainInstance.ViewportSizeInWorld;
		// Example: a viewport of 16 by 9 world units gives 9, and with a limiter of 1.4 the
		// reticule stays within 12.6 units of the player.
		float mouseLimitDistance = Mathf.Min(viewportDimensions.x, viewportDimensions.y);
		
		switch (_reticuleMode)
		{
			case ReticuleMode.MouseInput:
			// default shares the mouse branch, so any other mode value aims with the mouse.
			default:
			{
				Vector3 viewport = Camera.main.ScreenToViewportPoint(Input.mousePosition) * ugly64x64JamHack;
				Vector3 point = Camera.main.ViewportToWorldPoint(viewport) * reticleMultiplier;
			
				// Assigning to a Vector2 drops the z difference.
				_reticuleOffset = point - transform.position;
			
				if (_reticuleOffset.magnitude >= mouseLimitDistance * _finalMouseLimiter)
				{
					_reticuleOffset = _reticuleOffset.normalized * mouseLimitDistance * _finalMouseLimiter;
				}
				
				break;
			}
			
			case ReticuleMode.AnalogueInput:
			{
				// Move reticule with right stick.
				if (inputDevice.RightStick.Value.magnitude > _minimumAnalogueThreshold)
				{
					// At full deflection and 100 units per second the offset moves about 1.67
					// units per frame at 60 fps, so it reaches the 4-unit limit within a few
					// frames. Below the threshold the offset stays where it was.
					_reticuleOffset += inputDevice.RightStick.Value * _analogueReticuleMovementSpeed * Time.deltaTime;
					
					if (_reticuleOffset.magnitude >= _maximumAnalogueDistanceToReticule)
					{
						_reticuleOffset = _reticuleOffset.normalized * _maximumAnalogueDistanceToReticule;
					}
				}
				break;
			}
		}
		
		Vector3 reticulePosition = transform.position + (Vector3) _reticuleOffset;
		reticulePosition.z = reticleZ; // Note: We have to force reticule to our desired depth.
		
		
		reticule.position = reticulePosition;
		
		// Lookat reticle.
		transform.rotation = TransformExt.GetLookAt2DRotation(transform, reticulePosition);
	}
	
	/// <summary>
	/// Emits 10 muzzle smoke particles for every weapon and picks the animator trigger. Then, for
	/// the current weapon, it plays the sound, adds kick along transform.up, spawns projectiles and
	/// updates that weapon's LevelControl counter; lightning and chainsaw update no counter.
	/// </summary>
	private void Fire ()
	{
		muzzleSmoke.Emit(10);
		
		
		if (currentWeaponType == WeaponType.Knife)
			animator.SetTrigger(AnimatorPropertyKeys.FireKnife);
		else if (currentWeaponType != WeaponType.Flamethrower && currentWeaponType != WeaponType.Grenade) // flamethrown and grenades handled with animation.
			animator.SetTrigger(AnimatorPropertyKeys.Fire);
		
		
		switch (currentWeaponType) {
		case WeaponType.Gun:
			gunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * gunKickBack);
			
			// Spawn new bullet from pool.
			Transform bulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[bulletPrefab.name];
			// Pooled weapons look up the pool's prefab by the Bullet prefab's name, so each prefab
			// must be registered in the Projectiles pool under that exact name.
			Transform localBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabTransform, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			
			LevelControl.IncrementPlayerBulletsFiredTotal();
			break;
		case WeaponType.MachineGun:
			machineGunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * machineGunKickBack);
			Transform machinegunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[machineGunBulletPrefab.name];
			Transform localMachinegunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(machinegunBulletPrefabTransform, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			LevelControl.IncrementPlayerBulletsFiredTotal();
			break;
		case WeaponType.Shotgun:
			shotgunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * shotgunKickBack);
			Transform shotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform localShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(shotgunBulletPrefabTransform, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			// Three counts for the shotgun and five for the super shotgun match the three and five
			// pellets spawned here and in the spread blocks below.
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			break;
		case WeaponType.SuperShotgun:
			superShotgunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * superShotgunKickBack);
			Transform superShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
			Transform localSuperShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(superShotgunBulletPrefabTransform, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			LevelControl.IncrementPlayerBulletsFiredTotal();
			break;
		case WeaponType.RocketLauncher:
			rocketLauncherFireSFX.Play();
			CameraController.AddScreenShake(transform.up * rocketLauncherKickBack);
			Transform rocketLauncherBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[rocketLauncherBulletPrefab.name];
			Transform localRocketLauncherBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(rocketLauncherBulletPrefabTransform, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			LevelControl.IncrementPlayerRocketsFiredTotal();
			break;
		case WeaponType.Knife:
			knifeFireSFX.Play();
			CameraController.AddScreenShake(transform.up * knifeKickBack);
			// Knife and chainsaw projectiles are instantiated rather than taken from the pool.
			Instantiate(knifeBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			LevelControl.IncrementPlayerKnifeStabsTotal();
			break;
		case WeaponType.Chainsaw:
			chainsawFireSFX.Play();
			CameraController.AddScreenShake(transform.up * chainsawKickBack);
			Instantiate(chainsawBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			break;
		case WeaponType.Flamethrower:
			// At intervals below 0.1 s the sound plays with probability fireRate / 0.1, so at 0.05
			// about half the flames are heard.
			if(fireRate < 0.1)
			{
				float randSound = Random.Range(0f,0.1f);
				if(randSound < fireRate)
				{
					flamethrowerFireSFX.Play();
				}
			}
			else
			{
				flamethrowerFireSFX.Play();
			}
			CameraController.AddScreenShake(transform.up * flamethrowerKickBack);
			// Each flame is turned by a random angle within plus or minus flameArc degrees about
			// Z, relative to the spawn point.
			var eulerAnglesFlameByAnim = Quaternion.Euler(0, 0, Random.Range(-flameArc, flameArc));
			var rotationFlameByAnim = bulletSpawnPoint.rotation * eulerAnglesFlameByAnim;
			
			Transform flamethrowerBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[flamethrowerBulletPrefab.name];
			Transform localFlamethrowerBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(flamethrowerBulletPrefabTransform, bulletSpawnPoint.position, rotationFlameByAnim);
			LevelControl.IncrementPlayerFlamesFiredTotal();
			break;
		case WeaponType.Grenade:
			grenadeFireSFX.Play();
			CameraController.AddScreenShake(transform.up * grenadeKickBack);
			var eulerAnglesGrenadeByAnim = Quaternion.Euler(0, 0, Random.Range(-grenadeArc, grenadeArc));
			var rotationGrenadeByAnim = bulletSpawnPoint.rotation * eulerAnglesGrenadeByAnim;
			
			Transform grenadeBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[grenadeBulletPrefab.name];
			Transform localGrenadeBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(grenadeBulletPrefabTransform, bulletSpawnPoint.position, rotationGrenadeByAnim);
			LevelControl.IncrementPlayerGrenadesThrownTotal();
			break;
		case WeaponType.Lightning:
			lightningFireSFX.Play();
			CameraController.AddScreenShake(transform.up * lightningKickBack);
			var eulerAnglesLightning = Quaternion.Euler(0, 0, Random.Range(-lightningArc, lightningArc));
			var rotationLightning = bulletSpawnPoint.rotation * eulerAnglesLightning;
			Transform lightningBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[lightningBulletPrefab.name];
			Transform localLightningBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(lightningBulletPrefabTransform, bulletSpawnPoint.position, rotationLightning);
			break;
		default:
			break;
		}
		
		// The shotgun adds pellets at the two centre side points and the super shotgun adds four
		// at all side points, all using the shotgun prefab.
		if(currentWeaponType == WeaponType.Shotgun)
		{
			Transform leftLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform leftShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(leftLocalShotgunBulletPrefabTransform, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
			
			Transform rightLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform rightShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(rightLocalShotgunBulletPrefabTransform, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
		}
		
		if(currentWeaponType == WeaponType.SuperShotgun)
		{
			Transform leftLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform leftShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(leftLocalShotgunBulletPrefabTransform, bulletSpawnPointLeft.position, bulletSpawnPointLeft.rotation);
			
			Transform leftCenterLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform leftCenterShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(leftCenterLocalShotgunBulletPrefabTransform, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
			
			Transform rightCenterLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform rightCenterShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(rightCenterLocalShotgunBulletPrefabTransform, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
			
			Transform rightLocalShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
			Transform rightShotgunBulletPrefabTransform = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(rightLocalShotgunBulletPrefabTransform, bulletSpawnPointRight.position, bulletSpawnPointRight.rotation);
		}
		
		// Brass casings come only from the four gun weapons, pushed along transform.right with
		// random force and torque.
		if(currentWeaponType == WeaponType.Gun || currentWeaponType == WeaponType.MachineGun || currentWeaponType == WeaponType.Shotgun || currentWeaponType == WeaponType.SuperShotgun)
		{
			Transform localBrassBitPrefab = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(brassBit, brassSpawnPoint.position, transform.rotation);
            localBrassBitPrefab.GetComponent<Rigidbody>().AddForce(transform.right * 100f + (Random.insideUnitSphere * 100f));
            localBrassBitPrefab.GetComponent<Rigidbody>().AddTorque(Random.insideUnitSphere * 10f);
		}
		
	}
	
	/// <summary>
	/// Deals touch damage to a GenericEnemy tagged Enemy or a Sandbag tagged Prop, at most once per
	/// damageInterval. Any collision after the interval resets the timer, even one that deals no
	/// damage.
	/// </summary>
	private void OnCollisionEnter(Collision collisionInfo)
    {
		if(secondsSinceLastDamage > damageInterval)
		{
	        if(collisionInfo.gameObject.CompareTag("Enemy") && damageInflictedOnTouch > 0)
	        {
	            collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
	        }
	        else if(collisionInfo.gameObject.CompareTag("Prop") && damageInflictedOnTouch > 0)
	        {
	            collisionInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
	        }
			
			secondsSinceLastDamage = 0;
		}	
    }

    /// <summary>
    /// Same check as OnCollisionEnter, so contact that is held keeps dealing damage every
    /// damageInterval seconds.
    /// </summary>
    private void OnCollisionStay(Collision collisionInfo)
    {
		if(secondsSinceLastDamage > damageInterval)
		{
	        if(collisionInfo.gameObject.CompareTag("Enemy") && damageInflictedOnTouch > 0)
	        {
	            collisionInfo.gameObject.GetComponent<GenericEnemy>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
	        }
	        else if(collisionInfo.gameObject.CompareTag("Prop") && damageInflictedOnTouch > 0)
	        {
	            collisionInfo.gameObject.GetComponent<Sandbag>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
	        }
			
			secondsSinceLastDamage = 0;
		}	
    }
	
	#endregion
}
