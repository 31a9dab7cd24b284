/*
 * Drives a companion character that copies the player's left-stick movement, aims at the player's
 * reticule and fires while any of three fire inputs is held, once it is free. A prisoner copy
 * stays unarmed and inert until a collision with the player or a free sidekick frees it, which
 * awards XP and arms it. FixedUpdate picks one movement mode per physics step; when the sidekick
 * strays too far, it paths back to the player or teleports. Damage goes through TakeDamage, then
 * the HP setter, which flashes red and calls Die at zero; TakeDamage then books XP loss and death
 * statistics in LevelControl. Power-up flags, multipliers and durations are static, shared by
 * every sidekick, and expired from Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using InControl;
using System;
using Rotorz.FreeScripts;


/// <summary>
/// Satisfies Damageable through TakeDamage. Many fields are static, so power-up state set from
/// outside affects every sidekick at once.
/// </summary>
public class Sidekick : MonoBehaviour, Damageable {
	
	/// <summary>
	/// Both are fetched in Awake. The motor receives a target velocity each physics step, and the
	/// rigidbody's angular velocity is zeroed alongside it.
	/// </summary>
	private Rigidbody _rigidbody;
	private SimpleMotor _motor;
	
	/// <summary>
	/// Divides the weapon's cooldown while rapid fire is on. Update resets it to 1 when the
	/// rapid-fire timer expires.
	/// </summary>
	public static float adjustableFireRate = 1f;
	/// <summary>
	/// Multiplies the stick-driven velocity while rapid speed is on. Update resets it to 1 on
	/// expiry.
	/// </summary>
	public static float adjustableSpeedRate = 1f;
	
	[Space(0f, order=0)]
	[Space(5f, order=2)]
	[Header("-------------------- BASIC", order=1)]
	[SerializeField]
	protected bool sidekickHasNoWeapons = false;
	
	/// <summary>
	/// Applied to x and y when a scale power-up starts; z keeps defaultPlayerScale. It is reset to
	/// 1 when the power-up ends.
	/// </summary>
	public static float newPlayerScale = 1.0f;
	public static float defaultPlayerScale = 1.0f;
	
	[SerializeField]
	protected int startingHP = 0;
	
	private int currentDifficulty = 0;
	
	/// <summary>
	/// The last sidekick to run Awake overwrites this, so with several sidekicks the static
	/// accessors see only that one.
	/// </summary>
	protected static Sidekick instance;           // static holder
	/// <summary>
	/// Returns null until some sidekick has run Awake.
	/// </summary>
	public static Transform Transform             // helper for static method access
	{
		get
		{
			if (instance == null)
			{
				return null;
			}
			
			return instance.transform;
		}
	}
	
	protected Animator animator;
	
	[SerializeField]
	protected float moveSpeed = 5f;
	
	[SerializeField]
	protected LineRenderer lineRenderer;
	
	
	
	
	[Space(10f, order=0)]
	[Space(5f, order=2)]
	[Header("-------------------- XP GAIN BY FREEING PRISONERS", order=1)]
	[SerializeField]
	protected	int		XpGainFreeSidekickEasy		= 0;
	[SerializeField]
	protected	int		XpGainFreeSidekickMedium	= 0;
	[SerializeField]
	protected	int		XpGainFreeSidekickHard		= 0;
	[SerializeField]
	protected	int		XpGainFreeSidekickImpossible	= 0;
	
	[SerializeField]
	protected	int		XpLossDeadSidekickEasy		= 0;
	[SerializeField]
	protected	int		XpLossDeadSidekickMedium	= 0;
	[SerializeField]
	protected	int		XpLossDeadSidekickHard		= 0;
	[SerializeField]
	protected	int		XpLossDeadSidekickImpossible	= 0;
	
	
	[SerializeField]
	protected bool ShowXpNumberPrefab = false;
	[SerializeField]
	protected GameObject xpNumberPrefab = null;
	
	/// <summary>
	/// Records the amount last passed to LevelControl, so that the floating XP number shows the
	/// same value.
	/// </summary>
	private int	XpAmountOnRescue = 0;
	private int	XpAmountOnDeath = 0;
	
	
	[Space(10f, order=0)]
	
	[Header("-------------------- SPAWN POINTS", order=1)]
	[Space(5f, order=2)]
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
	protected Transform brassSpawnPoint;
	
	
	[Space(10f, order=0)]
	[Header("-------------------- PREFABS", order=1)]
	[Space(5f, order=2)]
	
	[SerializeField]
	protected GameObject sidekickGunGameObject;
	
	[SerializeField]
	protected bool isBloodPrefabPooled = false;
	[SerializeField]
	protected GameObject bloodPrefab;
	
	[SerializeField]
	protected float	timeObjectTurnsRedOnTakeDamage = 0.05f;
	[SerializeField]
	protected float timeTillDestroyDeathPrefab = 1f;
	
	[SerializeField]
	protected bool isDeathPrefabPooled = false;
	[SerializeField]
	protected GameObject deathPrefab;
	
	public bool isBrassBitPrefabPooled = false;
	[SerializeField]
	protected GameObject brassBit;
	
	
	[Space(10f, order=0)]
	[Header("-------------------- SOUND FX", order=1)]
	[Space(5f, order=2)]
	[SerializeField]
	protected AudioClip[] hurtSFX;
	[SerializeField]
	protected AudioSource hurtSource;
	
	
	
	[Header("-------------------- TOUCH DAMAGE", order=1)]
	[Space(10f, order=0)]
	[Space(5f, order=2)]
	
	public int maxHP = 10;
	public float damageInterval = 2.0f;
	/// <summary>
	/// Grows by the frame time every Update but is not read anywhere in this class.
	/// </summary>
	private float secondsSinceLastDamage;
	
	public float reticleMultiplier = 1f;
	public float reticleZ = -1f;
	public float lineLength = 8f;
	
	public static bool rapidFireEnabled = false;
	public static float lengthOfRapidFireInSeconds;
	
	/// <summary>
	/// The enable flag is static but this elapsed counter belongs to each instance. The first
	/// sidekick whose own counter reaches the length clears the shared flag for all of them.
	/// </summary>
	private float secondsSinceRapidFireBegan;
	
	public static bool rapidSpeedEnabled = false;
	public static float lengthOfRapidSpeedInSeconds;
	
	private float secondsSinceRapidSpeedBegan;
	
	public static bool invincibilityEnabled = false;
	public static float lengthOfInvincibilityInSeconds;
	
	private float secondsSinceInvincibilityBegan;
	
	public static bool playerScaleEnabled = false;
	public static float lengthOfPlayerScaleInSeconds;
	
	/// <summary>
	/// Static and advanced once per frame across all sidekicks, unlike the per-instance rapid-fire,
	/// rapid-speed and invincibility counters.
	/// </summary>
	public static float secondsSincePlayerScaleBegan;
	
	public static bool changeWeaponEnabled = false;
	public static float lengthOfChangeWeaponInSeconds;
	
	public static float secondsSinceChangeWeaponBegan;
	
	/// <summary>
	/// Holds the frame number of the last Update that advanced the static scale and weapon timers.
	/// It starts at -1 so that the first frame always counts.
	/// </summary>
	private static int staticTimersAdvancedOnFrame = -1;
	
	/// <summary>
	/// Time at which the next shot is allowed. Update compares it with Time.time and pushes it
	/// forward by the current cooldown after each shot.
	/// </summary>
	private float nextFire;
	
	
	/// <summary>
	/// Damage is ignored once HP is 0 (a second hit in the frame of death), while the player is
	/// invincible, the level is complete, or the main camera is moving.
	/// </summary>
	public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0) {
		// The main camera is found by tag and queried on every hit, so a scene without a
		// "MainCamera"-tagged object carrying CameraMovement fails here. The check reads the
		// player's invincibility flag, not this class's own.
		if (HP > 0 && (!Player.invincibilityEnabled) && !LevelControl.isLevelComplete && !GameObject.FindWithTag("MainCamera").GetComponent<CameraMovement>().IsMoving) {
			
			// The pooled path spawns from the "Projectiles" pool and leaves despawning to the
			// pool. The instantiated copy is destroyed after one second. Both are offset one unit
			// along negative z.
			if (isBloodPrefabPooled) {
				Transform bloodPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bloodPrefab, position-Vector3.forward, Quaternion.identity);
			}
			else {
				GameObject tempObj = Instantiate(bloodPrefab, position-Vector3.forward, Quaternion.identity);
				Destroy(tempObj.gameObject, 1f);
			}
			
			// Die reads this to push the body parts in the direction of the killing hit, so it
			// must be stored before HP changes.
			lastDamageVelocity = velocity;
			
			// Overkill is clamped. For example, 4 damage at 3 HP gives -1, so HP is set to 0.
			// Setting HP runs the setter, which plays the hurt effects and calls Die before the
			// bookkeeping below.
			int resultingHp = HP - damageReceived;
			if (resultingHp < 0)
				HP = 0;
			else
				HP = resultingHp;
			
			
			// This runs after Die has already called Destroy. Unity destroys objects only at the
			// end of the frame, so transform.position is still valid for the XP popup.
			if (HP <= 0) {
				Debug.Log("Killed by " + whoDidTheDamage);
				// Each whatTypeOfBullet code from 0 to 7 selects one LevelControl sidekick-death
				// counter. Any other code records no death cause, but XP is still deducted.
				XPLossOnDeath();
				if (whatTypeOfBullet == 0) {
					LevelControl.IncrementSidekickDeathsByEnemyTouchTotal();
				}
				if (whatTypeOfBullet == 1) {
					LevelControl.IncrementSidekickDeathsByBulletTotal();
				}
				if (whatTypeOfBullet == 2) {
					LevelControl.IncrementSidekickDeathsByRocketsTotal();
				}
				if (whatTypeOfBullet == 3) {
					LevelControl.IncrementSidekickDeathsByGrenadesTotal();
				}
				if (whatTypeOfBullet == 4) {
					LevelControl.IncrementSidekickDeathsByFlamesTotal();
				}
				if (whatTypeOfBullet == 5) {
					LevelControl.IncrementSidekickDeathsByKnifeTotal();
				}
				if (whatTypeOfBullet == 6) {
					LevelControl.IncrementSidekickDeathsByMineTotal();
				}
				if (whatTypeOfBullet == 7) {
					LevelControl.IncrementSidekickDeathsByExplosionTotal();
				}
				// Enemy kill credit exists only for codes 0 to 5. Deaths by codes 6 and 7 count as
				// sidekick deaths with no enemy kill recorded.
				if (whoDidTheDamage == "Enemy") {
					if (whatTypeOfBullet == 0) {
						LevelControl.IncrementEnemyTouchedKillsTotal();
					}
					if (whatTypeOfBullet == 1) {
						LevelControl.IncrementEnemyBulletsKillsTotal();
					}
					if (whatTypeOfBullet == 2) {
						LevelControl.IncrementEnemyRocketsKillsTotal();
					}
					if (whatTypeOfBullet == 3) {
						LevelControl.IncrementEnemyGrenadesKillsTotal();
					}
					if (whatTypeOfBullet == 4) {
						LevelControl.IncrementEnemyFlamesKillsTotal();
					}
					if (whatTypeOfBullet == 5) {
						LevelControl.IncrementEnemyKnifeKillsTotal();
					}
					
				}
			}
		}
	}
	
	
	/// <summary>
	/// This is an instance property that reads the shared instance, so any sidekick reference
	/// reaches the last-awakened one.
	/// </summary>
	public int StaticHP {
		get { return instance.HP; }
		set { instance.HP = value; }
	}
	
	public int HP {
		get { return _hp; }
		// Any decrease plays a random hurt clip, since the integer Random.Range excludes its upper
		// bound and so covers every index, and it starts a red flash. Increases are silent.
		set {
			if (value < _hp) {
				hurtSource.clip = hurtSFX[UnityEngine.Random.Range(0, hurtSFX.Length)];
				hurtSource.Play();
				StartCoroutine(flashHurt());
			}
			// Negative values clamp to 0. Any assignment that leaves HP at 0 calls Die, including
			// assigning 0 again or a startingHP of 0 in SetUpStartingHP.
			_hp = Mathf.Max(0, value);
			if (_hp == 0)
				Die();
		}
	}
	protected int _hp;
	
	/// <summary>
	/// Sprite renderers are collected once, when the flash starts. Renderers tagged
	/// DestroyThisBodyPartOnDeath are left untouched. With the default 0.05 s red time, five cycles
	/// of red then white last about 5 × (0.05 + 0.033) ≈ 0.42 s.
	/// </summary>
	protected IEnumerator flashHurt() {
		
		SpriteRenderer[] spriteRendererComponents = GetComponentsInChildren<SpriteRenderer>();
		
		for (int i = 0; i < 5; i++) {
			foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) {
				if (!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
					spriteRenderer.color = Color.red;
				}
			}
			
			yield return new WaitForSeconds(timeObjectTurnsRedOnTakeDamage);
			
			foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) {
				if (!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
					spriteRenderer.color = Color.white;
				}
			}
			
			yield return new WaitForSeconds(0.033f);
		}
	}
	
	protected Vector3 lastDamageVelocity;
	
	
	/// <summary>
	/// Scatters the sprite pieces as loose physics bodies, optionally ends the game, and then
	/// destroys the sidekick object.
	/// </summary>
	protected void Die() {
		if (isDeathPrefabPooled) {
			Transform deathPool = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(deathPrefab, this.transform.position-Vector3.forward, Quaternion.identity);
		}
		else {
			GameObject tempObj = Instantiate(deathPrefab, this.transform.position-Vector3.forward, Quaternion.identity);
			Destroy(tempObj.gameObject, timeTillDestroyDeathPrefab);
		}
		
		// The same two values are passed here on every death.
		CameraController.AddScreenShakeOverTime(0.5f, 1.0f);
		
		SpriteRenderer[] spriteRendererComponents = GetComponentsInChildren<SpriteRenderer>();
		// Renderers that carry a Shadow, or are tagged DestroyThisBodyPartOnDeath, stay parented
		// and vanish with the sidekick. All other renderers are unparented so that they outlive
		// the Destroy call below.
		foreach (var spriteRenderer in spriteRendererComponents)
		{
			Shadow shadow = spriteRenderer.GetComponent<Shadow>();
			if (!shadow && !spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
				spriteRenderer.transform.parent = null;
				
				spriteRenderer.gameObject.AddComponent(typeof(SphereCollider));
				
				// Rotation is frozen on X and Y, so the pieces spin only around Z. The impulse
				// mixes a random direction of strength 100 with ten times the last hit velocity;
				// for example, a hit at (2,0,0) adds (20,0,0).
				var body = (Rigidbody)spriteRenderer.gameObject.AddComponent(typeof(Rigidbody));
				body.gameObject.layer = LayerMask.NameToLayer("Brass");
				
				body.angularDrag = 1;
				body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				body.AddForce(UnityEngine.Random.onUnitSphere * 100 + lastDamageVelocity * 10);
				spriteRenderer.color = Color.red;
			}
		}
		
		//if this die-ing sidekick is the last rescue target then you lose the level
		if (gameIsOverIfThisSidekickDies) {
			// This calls a static instance on another class, so a scene with this flag set needs
			// that object present.
			LevelControlPlaceScriptOnTouchToWinObject.instance.CallGameOverFromSidekick();
		}
		
		Destroy (gameObject);
	}
	
	
	
	[HideInInspector]
	public bool sidekickIsFree = true;
	
	
	[Space(10f, order=0)]
	[Header("-------------------- HEALTH METER", order=1)]
	[Space(5f, order=2)]
	[SerializeField]
	protected bool showHealthMeter;
	[SerializeField]
	protected GameObject healthMeterGameObject;
	
	/// <summary>
	/// The HP/maxHP fraction, clamped to at most 1, that Update writes into the health bar's x
	/// scale.
	/// </summary>
	float percentHP = 0f;
	
	/// <summary>
	/// maxHP is reset along with HP, so the health bar reads full after each call. Update calls it
	/// a second time after skill bonuses raise startingHP.
	/// </summary>
	private void SetUpStartingHP() {
		HP = startingHP;
		maxHP = startingHP;
		
		if (showHealthMeter == true) {
		}
	}
	
	
	
	
	/// <summary>
	/// Stays false until the player exists and has its bonuses set up. This makes the bonus and HP
	/// reset run exactly once per sidekick.
	/// </summary>
	private bool playerIsActive = false;
	/// <summary>
	/// Distance from the player beyond which control mode starts pathfinding back, or teleports
	/// when no path is found.
	/// </summary>
	public float maximumRangeFromPlayer = 6f;
	/// <summary>
	/// While navigating within this distance of the player, any left-stick input hands control back
	/// to the stick.
	/// </summary>
	public float interruptNavigatingToPlayerWithinRange = 3f;
	public float navigatingToPlayerSpeed = 5f;
	/// <summary>
	/// Waypoints from Pathfinder.FindPath. Navigation consumes them from the front and ends when
	/// the list is empty.
	/// </summary>
	private List<Vector3> _pathToPlayer = new List<Vector3>();
	private bool isNavigatingToPlayer = false;
	
	
	///////
	///////
	private void Awake() {
		// HP is set here, before Start. Start therefore sees a live HP and the prisoner setup can
		// run after it.
		instance = this;
		
		SetUpStartingHP();
		
		_rigidbody = GetComponent<Rigidbody>();
		_motor = GetComponent<SimpleMotor>();
	}
	
	void Start() {
		animator = GetComponent<Animator>();
		
		// Keeps the inspector weapon so that the change-weapon timer has something to restore.
		// Both copies are set before setFireRate reads currentWeaponType.
		defaultWeaponType = weaponType;
		currentWeaponType = weaponType;
		
		setFireRate();
		
		// If no difficulty has been stored, GetInt returns 0, and the XP tables then use their
		// medium amounts.
		currentDifficulty = PlayerPrefs.GetInt("difficulty");
		
		if (isPrisoner) {
			sidekickGunGameObject.SetActive(false);
			if (healthMeterGameObject != null) {
				healthMeterGameObject.transform.parent.gameObject.SetActive(false);
			}
		}
		
		if (isPrisoner) {
			// The prisoner is moved off its normal layer here. OnCollisionEnter moves it back to
			// layer 11 when it is freed.
			gameObject.layer = 18; //ignore bullets
			sidekickIsFree = false;
		}
	}
	
	/// <summary>
	/// Scales only startingHP, with truncation toward zero. For example, 10 × (1 + 0.25) = 12.5
	/// becomes 12. HP is unchanged until SetUpStartingHP runs, and a second call would compound the
	/// bonus.
	/// </summary>
	public void SetSidekickSkillPointBonuses() {
		startingHP = (int)(startingHP * (1 + Player.playerSkill5TotalBonusForSidekicks));
	}
	
	[Space(10f, order=0)]
	[Header("-------------------- WEAPONS", order=1)]
	[Space(5f, order=2)]
	public WeaponType weaponType;
	private WeaponType defaultWeaponType;
	private WeaponType currentWeaponType;
	
	
	/// <summary>
	/// Called before every shot, so a changed currentWeaponType picks up its own cooldown. An enum
	/// value outside the switch logs an error and keeps the previous rate.
	/// </summary>
	private void setFireRate() {
		switch (currentWeaponType) {
		case WeaponType.Gun:      fireRate = gunFireRate;      break;
		case WeaponType.MachineGun:   fireRate = machineGunFireRate;   break;
		case WeaponType.Shotgun:     fireRate = shotgunFireRate;     break;
		case WeaponType.SuperShotgun:      fireRate = superShotgunFireRate;      break;
		case WeaponType.RocketLauncher:      fireRate = rocketLauncherFireRate;      break;
		case WeaponType.Flamethrower:    fireRate = flamethrowerFireRate;    break;
		case WeaponType.Grenade:      fireRate = grenadeFireRate;      break;
		case WeaponType.Lightning:      fireRate = lightningFireRate;      break;
		default:      Debug.LogError(string.Format("Unexpected gun type '{0}.", currentWeaponType));      break;
		}
	}
	/// <summary>
	/// The cooldown in seconds for the current weapon. It is overwritten by setFireRate before each
	/// use.
	/// </summary>
	private float fireRate = 0.5f;
	public float gunFireRate = 0.5f;
	public float gunKickBack = 0.1f;
	[SerializeField]
	protected Bullet bulletPrefab;
	
	[SerializeField]
	protected AudioSource gunFireSFX;
	
	
	[Space(10f, order=0)]
	public float machineGunFireRate = 0.1f;
	public float machineGunKickBack = 0.1f;
	[SerializeField]
	protected Bullet machineGunBulletPrefab;
	
	[SerializeField]
	protected AudioSource machineGunFireSFX;
	
	
	[Space(10f, order=0)]
	public float shotgunFireRate = 0.5f;
	public float shotgunKickBack = 0.2f;
	[SerializeField]
	protected Bullet shotgunBulletPrefab;
	
	[SerializeField]
	protected AudioSource shotgunFireSFX;
	
	[Space(10f, order=0)]
	public float superShotgunFireRate = 0.5f;
	public float superShotgunKickBack = 0.3f;
	[SerializeField]
	protected Bullet superShotgunBulletPrefab;
	
	[SerializeField]
	protected AudioSource superShotgunFireSFX;
	
	
	[Space(10f, order=0)]
	public float rocketLauncherFireRate = 0.5f;
	public float rocketLauncherKickBack = 0.1f;
	[SerializeField]
	protected Bullet rocketLauncherBulletPrefab;
	
	[SerializeField]
	protected AudioSource rocketLauncherFireSFX;
	
	
	[Space(10f, order=0)]
	public float flamethrowerFireRate = 0.1f;
	public float flamethrowerKickBack;
	public float flameArc = 30;
	[SerializeField]
	protected Bullet flamethrowerBulletPrefab;
	
	[SerializeField]
	protected AudioSource flamethrowerFireSFX;
	
	
	[Space(10f, order=0)]
	public float grenadeFireRate = 0.5f;
	public float grenadeKickBack = 0.1f;
	public float grenadeArc = 30f;
	[SerializeField]
	protected Bullet grenadeBulletPrefab;
	
	[SerializeField]
	protected AudioSource grenadeFireSFX;
	
	
	[Space(10f, order=0)]
	public float lightningFireRate = 0.5f;
	public float lightningKickBack = 0.1f;
	public float lightningArc = 15f;
	[SerializeField]
	protected Bullet lightningBulletPrefab;
	
	[SerializeField]
	protected AudioSource lightningFireSFX;
	
	/// <summary>
	/// Pooled spawning looks prefabs up in the "Projectiles" pool by name. Gun, machine gun and
	/// both shotguns add " (Pooled)" to the name; the other weapons use the bare name.
	/// </summary>
	public bool isBulletPrefabsPooled = false;
	
	
	/////////
	
	[Space(10f, order=0)]
	[Header("-------------------- PRISONER", order=1)]
	[Space(5f, order=2)]
	public bool isPrisoner = false;
	/// <summary>
	/// Set once by a freeing collision. From then on it enables firing and control movement, and
	/// stops OnCollisionEnter from freeing the sidekick again.
	/// </summary>
	private bool sidekickHasBeenFreedByPlayerTouch = false;
	
	[SerializeField]
	protected GameObject prisonerFreedPrefab;
	[SerializeField]
	protected GameObject prisonerPopupPrefab;
	[SerializeField]
	protected AudioSource prisonerFreedSFX;
	
	public bool sidekickHasMadeItToTheExit = false;
	
	
	
	
	[Space(10f, order=0)]
	[Header("-------------------- GAME OVER IS OVER IF THIS SIDEKICK DIES?", order=1)]
	[Space(5f, order=2)]
	public bool gameIsOverIfThisSidekickDies = false;
	
	
	
	
	void Update() {
		// The skill bonus depends on player state that may not exist on the first frames, so this
		// polls each frame until both conditions hold.
		if (playerIsActive == false) {
			if (Player.Current != null) {
				
				if (Player.playerBonusesHaveBeenSetup) {
					playerIsActive = true;
					SetSidekickSkillPointBonuses();
					//call this again because of the updated starting HP settings changed/reset the HP for this sidekick
					SetUpStartingHP();
				}
			}
		}
		
		var device = InputManager.ActiveDevice;
		
		// The aim line is redrawn every frame from the renderer's own position, lineLength units
		// along the sidekick's up axis.
		lineRenderer.SetPosition(0, lineRenderer.transform.position);
		lineRenderer.SetPosition(1, lineRenderer.transform.position + transform.up * lineLength);
		
		// With no player (before it spawns or after it dies) the sidekick keeps its facing.
		if (Player.Current != null)
			transform.rotation = TransformExt.GetLookAt2DRotation(transform, Player.Current.ReticuleTransform.position);
		
		if (!isPrisoner || sidekickHasBeenFreedByPlayerTouch) {
			// Firing is not tied to this sidekick alone; any held fire input on the active device
			// makes every free sidekick shoot.
			if (device.Action1.IsPressed || device.LeftTrigger.IsPressed || device.RightTrigger) {
				if (Time.time > nextFire) {
					setFireRate();
					if (rapidFireEnabled) {
						// With rapid fire on, the cooldown is divided by the shared multiplier.
						// For example, 0.5 s at adjustableFireRate 2 gives a 0.25 s gap.
						nextFire = Time.time + fireRate / adjustableFireRate;
					}
					else {
						nextFire = Time.time + fireRate;
					}
					
					// Weaponless sidekicks still consume the cooldown but spawn nothing.
					if (!sidekickHasNoWeapons) {
						Fire();
					}
				}
			}
		}
		
		secondsSinceLastDamage += Time.deltaTime;
		
		// The static power-up timers are shared, so only the first sidekick to run in a frame
		// advances them.
		float staticTimerStep = Time.frameCount != staticTimersAdvancedOnFrame ? Time.deltaTime : 0f;
		staticTimersAdvancedOnFrame = Time.frameCount;
		
		// The rapid-speed and rapid-fire blocks advance their per-instance counters by the full
		// frame time. On expiry they reset the shared multiplier to 1 and the shared length to 5
		// seconds.
		if (rapidSpeedEnabled) {
			if (lengthOfRapidSpeedInSeconds > secondsSinceRapidSpeedBegan) {
				secondsSinceRapidSpeedBegan += Time.deltaTime;
			}
			else {
				rapidSpeedEnabled = false;
				adjustableSpeedRate = 1f;
				
				lengthOfRapidSpeedInSeconds = 5f;
				secondsSinceRapidSpeedBegan = 0f;
			}
		}
		
		if (rapidFireEnabled) {
			if (lengthOfRapidFireInSeconds > secondsSinceRapidFireBegan) {
				secondsSinceRapidFireBegan += Time.deltaTime;
			}
			else {
				rapidFireEnabled = false;
				adjustableFireRate = 1f;
				
				lengthOfRapidFireInSeconds = 5f;
				secondsSinceRapidFireBegan = 0f;
			}
		}
		
		// On expiry this destroys the first object found with the "Damager" tag, and the length is
		// reset to 0 rather than 5.
		if (invincibilityEnabled) {
			if (lengthOfInvincibilityInSeconds > secondsSinceInvincibilityBegan) {
				secondsSinceInvincibilityBegan += Time.deltaTime;
			}
			else {
				invincibilityEnabled = false;
				GameObject damageColliderGameObj = GameObject.FindWithTag("Damager");
				Destroy(damageColliderGameObj);
				
				lengthOfInvincibilityInSeconds = 0f;
				secondsSinceInvincibilityBegan = 0f;
			}
		}
		
		if (playerScaleEnabled) {
			// The new scale is applied only while the shared counter is still exactly 0, that is,
			// before any sidekick has advanced it this activation.
			if (secondsSincePlayerScaleBegan == 0) {
				transform.localScale = new Vector3(newPlayerScale, newPlayerScale, defaultPlayerScale);
			}
			
			if (lengthOfPlayerScaleInSeconds > secondsSincePlayerScaleBegan) {
				// Uses staticTimerStep, so the shared counter advances once per frame however many
				// sidekicks run.
				secondsSincePlayerScaleBegan += staticTimerStep;
			}
			else {
				transform.localScale = new Vector3(defaultPlayerScale, defaultPlayerScale, defaultPlayerScale);
				playerScaleEnabled = false;
				
				newPlayerScale = 1f;
				
				lengthOfPlayerScaleInSeconds = 5f;
				secondsSincePlayerScaleBegan = 0f;
			}
		}
		
		if (changeWeaponEnabled) {
			if (lengthOfChangeWeaponInSeconds > secondsSinceChangeWeaponBegan) {
				secondsSinceChangeWeaponBegan += staticTimerStep;
			}
			else {
				// When the timer runs out, the weapon returns to the one chosen in the inspector.
				// The next shot's setFireRate then restores its cooldown.
				currentWeaponType = defaultWeaponType;
				changeWeaponEnabled = false;
				
				lengthOfChangeWeaponInSeconds = 0f;
				secondsSinceChangeWeaponBegan = 0f;
			}
		}
		
		if (showHealthMeter == true) {
			// For example, HP 7 with maxHP 10 gives 0.7. A skill bonus that pushes HP above maxHP
			// would exceed 1, which the clamp below prevents.
			percentHP = (HP*1.0f / maxHP*1.0f);
			if (percentHP > 1f) {
				percentHP = 1f;
			}
			
			if (healthMeterGameObject != null) {
				//HP out of 10 = (HP*10)% or (value out of 1) HP*10
				//so the local scale here is a range of 0 to 1
				healthMeterGameObject.transform.localScale = new Vector3(percentHP, 1f, 1f);
			}
		}
	}
	
	/// <summary>
	/// Smoke, kick-back shake and sound are played for every weapon. Bullets spawn at the centre
	/// point, and both shotguns add side spawns after the switch.
	/// </summary>
	private void Fire()
	{
		muzzleSmoke.Emit(10);
		// Flamethrower and grenade shots do not trigger the fire animation.
		if (currentWeaponType != WeaponType.Flamethrower && currentWeaponType != WeaponType.Grenade) {
			animator.SetTrigger(AnimatorPropertyKeys.Fire);
		}
		
		switch (currentWeaponType)
		{
		case WeaponType.Gun:
			gunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * gunKickBack);
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[bulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				// Bullets-fired statistics are counted only on the pooled path; the Instantiate
				// path records none.
				LevelControl.IncrementSidekickBulletsFiredTotal();
			}
			else {
				Instantiate(bulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			}
			break;
			
		case WeaponType.MachineGun:
			machineGunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * machineGunKickBack);
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[machineGunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				LevelControl.IncrementSidekickBulletsFiredTotal();
			}
			else {
				Instantiate(machineGunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			}
			break;
			
		case WeaponType.Shotgun:
			shotgunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * shotgunKickBack);
			
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				// Three counts match the centre pellet plus the two side pellets spawned after the
				// switch.
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
			}
			else {
				Instantiate(shotgunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			}
			break;
			
		case WeaponType.SuperShotgun:
			superShotgunFireSFX.Play();
			CameraController.AddScreenShake(transform.up * superShotgunKickBack);
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				// Five counts match the centre pellet plus the four side pellets spawned after the
				// switch.
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
				LevelControl.IncrementSidekickBulletsFiredTotal();
			}
			else {
				Instantiate(superShotgunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			}
			break;
			
		case WeaponType.RocketLauncher:
			rocketLauncherFireSFX.Play();
			CameraController.AddScreenShake(transform.up * rocketLauncherKickBack);
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[rocketLauncherBulletPrefab.name];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				LevelControl.IncrementSidekickRocketsFiredTotal();
			}
			else {
				Instantiate(rocketLauncherBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
			}
			break;
			
		case WeaponType.Flamethrower:
			// Below a 0.1 s cooldown, the sound plays with probability fireRate / 0.1. For
			// example, at 0.05 about half the shots play it, which thins overlapping clips at high
			// fire rates.
			if (fireRate < 0.1) {
				float randomValue = UnityEngine.Random.Range(0.0f, 0.1f);
				
				if (randomValue < fireRate) {
					flamethrowerFireSFX.Play();
				}
			}
			else {
				flamethrowerFireSFX.Play();
			}
			
			CameraController.AddScreenShake(transform.up * flamethrowerKickBack);
			// The flame leaves at a random angle about Z, up to flameArc degrees either side of
			// the spawn point's rotation. For example, 30 gives a 60° spread.
			var arcq = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-flameArc, flameArc));
			var rotq = bulletSpawnPoint.rotation * arcq;
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[flamethrowerBulletPrefab.name];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, rotq);
				LevelControl.IncrementSidekickFlamesFiredTotal();
			}
			else {
				Instantiate(flamethrowerBulletPrefab, bulletSpawnPoint.position, rotq);
			}
			break;
			
		case WeaponType.Grenade:
			grenadeFireSFX.Play();
			CameraController.AddScreenShake(transform.up * grenadeKickBack);
			var grenadeArcRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-grenadeArc, grenadeArc));
			var grenadeRotation = bulletSpawnPoint.rotation * grenadeArcRotation;
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[grenadeBulletPrefab.name];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, grenadeRotation);
				LevelControl.IncrementSidekickGrenadesThrownTotal();
			}
			else {
				Instantiate(grenadeBulletPrefab, bulletSpawnPoint.position, grenadeRotation);
			}
			break;
			
		case WeaponType.Lightning:
			lightningFireSFX.Play();
			CameraController.AddScreenShake(transform.up * lightningKickBack);
			var lightningArcRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-lightningArc, lightningArc));
			var lightningRotation = bulletSpawnPoint.rotation * lightningArcRotation;
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[lightningBulletPrefab.name];
				// Lightning shots update no LevelControl statistics.
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPoint.position, lightningRotation);
			}
			else {
				Instantiate(lightningBulletPrefab, bulletSpawnPoint.position, lightningRotation);
			}
			break;
		}
		
		// These are the extra pellets from the side spawn points. They use the same
		// pooled-or-instantiated choice as the centre shot.
		if (currentWeaponType == WeaponType.Shotgun) {
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
				
				Transform bulletPrefabPool2 = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool2 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool2, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
			}
			else {
				Instantiate(shotgunBulletPrefab, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
				Instantiate(shotgunBulletPrefab, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
			}
		}
		
		if (currentWeaponType == WeaponType.SuperShotgun) {
			if (isBulletPrefabsPooled) {
				Transform bulletPrefabPool = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool, bulletSpawnPointLeft.position, bulletSpawnPointLeft.rotation);
				
				Transform bulletPrefabPool2 = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool2 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool2, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
				
				Transform bulletPrefabPool3 = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool3 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool3, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
				
				Transform bulletPrefabPool4 = PathologicalGames.PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name + " (Pooled)"];
				Transform tempBulletPool4 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(bulletPrefabPool4, bulletSpawnPointRight.position, bulletSpawnPointRight.rotation);
			}
			else {
				Instantiate(superShotgunBulletPrefab, bulletSpawnPointLeft.position, bulletSpawnPointLeft.rotation);
				Instantiate(superShotgunBulletPrefab, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
				Instantiate(superShotgunBulletPrefab, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
				Instantiate(superShotgunBulletPrefab, bulletSpawnPointRight.position, bulletSpawnPointRight.rotation);
			}
		}
	}
	
	
	
	/// <summary>
	/// The difficulty read in Start chooses one of four inspector amounts, which is credited to
	/// LevelControl and stored for the popup. Values 0, 2 and any unlisted value use the medium
	/// amount.
	/// </summary>
	private void XPGainOnFreed() {
		//currentDifficulty 0 and 2 are default, but shouldn't count
		//as they are extra/debug levels
		if (currentDifficulty == 4) {	//impossible mode
			LevelControl.IncrementXPTotal(XpGainFreeSidekickImpossible);
			XpAmountOnRescue = XpGainFreeSidekickImpossible;
		}else if (currentDifficulty == 3) {	//hard mode
			LevelControl.IncrementXPTotal(XpGainFreeSidekickHard);
			XpAmountOnRescue = XpGainFreeSidekickHard;
		}else if (currentDifficulty == 1) {	//easy mode
			LevelControl.IncrementXPTotal(XpGainFreeSidekickEasy);
			XpAmountOnRescue = XpGainFreeSidekickEasy;
		}else {	//medium mode
			LevelControl.IncrementXPTotal(XpGainFreeSidekickMedium);
			XpAmountOnRescue = XpGainFreeSidekickMedium;
		}
		
		if (xpNumberPrefab != null && ShowXpNumberPrefab) {
			// The popup always comes from the "Projectiles" pool, regardless of any pooling flag.
			// That pool must hold xpNumberPrefab, which needs an XpNumber component.
			Transform xpTempPrefab = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(xpNumberPrefab, transform.position, Quaternion.identity);
			xpTempPrefab.gameObject.GetComponent<XpNumber>().UpdateGetXP(XpAmountOnRescue);
		}
	}
	
	/// <summary>
	/// Mirrors XPGainOnFreed. The loss amount is passed unchanged to IncrementXPTotal, so any
	/// reduction depends on the sign of the inspector values.
	/// </summary>
	private void XPLossOnDeath() {
		//currentDifficulty 0 and 2 are default, but shouldn't count
		//as they are extra/debug levels
		if (currentDifficulty == 4) {	//impossible mode
			LevelControl.IncrementXPTotal(XpLossDeadSidekickImpossible);
			XpAmountOnDeath = XpLossDeadSidekickImpossible;
		}else if (currentDifficulty == 3) {	//hard mode
			LevelControl.IncrementXPTotal(XpLossDeadSidekickHard);
			XpAmountOnDeath = XpLossDeadSidekickHard;
		}else if (currentDifficulty == 1) {	//easy mode
			LevelControl.IncrementXPTotal(XpLossDeadSidekickEasy);
			XpAmountOnDeath = XpLossDeadSidekickEasy;
		}else {	//medium mode
			LevelControl.IncrementXPTotal(XpLossDeadSidekickMedium);
			XpAmountOnDeath = XpLossDeadSidekickMedium;
		}
		
		if (xpNumberPrefab != null && ShowXpNumberPrefab) {
			Transform xpTempPrefab = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(xpNumberPrefab, transform.position, Quaternion.identity);
			xpTempPrefab.gameObject.GetComponent<XpNumber>().UpdateLoseXP(XpAmountOnDeath);
		}
	}
	
	
	///////////////
	
	void OnCollisionEnter(Collision collisionInfo) {
		// The guard lets each prisoner be freed only once. Later collisions fall through without
		// effect.
		if (isPrisoner && !sidekickHasBeenFreedByPlayerTouch) {
			// There are three freeing cases: the player, a sidekick that was never a prisoner, or
			// a former prisoner that has itself been freed. Freed prisoners can therefore free
			// others in a chain.
			if (collisionInfo.gameObject.CompareTag("Player")) {
				sidekickHasBeenFreedByPlayerTouch = true;
				sidekickIsFree = true;
				
				this.gameObject.layer = 11; //enemy setting so they can be hurt
				
				XPGainOnFreed();
				LevelControl.IncrementRescueTotal();
				
				GameObject prisonerFreedExplosion = Instantiate(prisonerFreedPrefab, this.transform.position-Vector3.forward, Quaternion.identity);
				
				if (prisonerPopupPrefab != null) {
					// This activates the referenced object itself. It is not instantiated, so the
					// same popup object is reused.
					prisonerPopupPrefab.gameObject.SetActive(true);
				}
				
				Destroy(prisonerFreedExplosion.gameObject, 1f);
				
				prisonerFreedSFX.Play();
				
				if (!sidekickHasNoWeapons) {
					sidekickGunGameObject.SetActive(true);
				}
				
				if (healthMeterGameObject != null) {
					healthMeterGameObject.transform.parent.gameObject.SetActive(true);
				}
			}
			else if (collisionInfo.gameObject.CompareTag("Sidekick") && collisionInfo.gameObject.GetComponent<Sidekick>().isPrisoner == false) {
				sidekickHasBeenFreedByPlayerTouch = true;
				sidekickIsFree = true;
				
				this.gameObject.layer = 11; //enemy setting so they can be hurt
				
				XPGainOnFreed();
				LevelControl.IncrementRescueTotal();
				
				GameObject prisonerFreedExplosion = Instantiate(prisonerFreedPrefab, this.transform.position-Vector3.forward, Quaternion.identity);
				
				if (prisonerPopupPrefab != null) {
					prisonerPopupPrefab.gameObject.SetActive(true);
				}
				
				Destroy(prisonerFreedExplosion.gameObject, 1f);
				
				prisonerFreedSFX.Play();
				
				if (!sidekickHasNoWeapons) {
					sidekickGunGameObject.SetActive(true);
				}
				
				if (healthMeterGameObject != null) {
					healthMeterGameObject.transform.parent.gameObject.SetActive(true);
				}
			}
			else if (collisionInfo.gameObject.CompareTag("Sidekick") && collisionInfo.gameObject.GetComponent<Sidekick>().sidekickHasBeenFreedByPlayerTouch == true) {
				sidekickHasBeenFreedByPlayerTouch = true;
				sidekickIsFree = true;
				
				this.gameObject.layer = 11; //enemy setting so they can be hurt
				
				XPGainOnFreed();
				LevelControl.IncrementRescueTotal();
				
				GameObject prisonerFreedExplosion = Instantiate(prisonerFreedPrefab, this.transform.position-Vector3.forward, Quaternion.identity);
				
				if (prisonerPopupPrefab != null) {
					prisonerPopupPrefab.gameObject.SetActive(true);
				}
				
				Destroy(prisonerFreedExplosion.gameObject, 1f);
				
				prisonerFreedSFX.Play();
				
				if (!sidekickHasNoWeapons) {
					sidekickGunGameObject.SetActive(true);
				}
				
				if (healthMeterGameObject != null) {
					healthMeterGameObject.transform.parent.gameObject.SetActive(true);
				}
			}
		}
	}
	
	void OnCollisionStay(Collision collisionInfo) {
		
	}
	
	void OnCollisionExit(Collision collisionInfo) {
	}
	
	
	
	
	
	
	/////////
	
	private void FixedUpdate() {
		// The checks run in priority order: reached exit, then held prisoner, then navigating
		// back, then player-controlled. Only the last two states change the motor here.
		if (sidekickHasMadeItToTheExit) {
			FixedUpdate_WhilstHasReachedExit();
		}
		else if (isPrisoner && !sidekickHasBeenFreedByPlayerTouch) {
			FixedUpdate_WhilstHeldPrisoner();
		}
		else if (isNavigatingToPlayer) {
			FixedUpdate_WhilstNavigatingToPlayer();
		}
		else {
			FixedUpdate_WhilstUnderPlayerControl();
		}
	}
	
	private void FixedUpdate_WhilstHasReachedExit()
	{
	}
	
	private void FixedUpdate_WhilstHeldPrisoner()
	{
	}
	
	/// <summary>
	/// Expects at least one waypoint in _pathToPlayer on entry. Control mode provides it when
	/// FindPath succeeds.
	/// </summary>
	private void FixedUpdate_WhilstNavigatingToPlayer()
	{
		var inputDevice = InputManager.ActiveDevice;
		
		if (Player.Current == null)
			return;
		
		Vector3 currentPosition = transform.position;
		
		Vector3 nextWaypoint = _pathToPlayer[0];
		// A waypoint counts as reached within 3 units. Emptying the list ends navigation, and
		// control mode takes over on the next physics step.
		if (Vector3.Distance(currentPosition, nextWaypoint) < 3f) {
			_pathToPlayer.RemoveAt(0);
			
			if (_pathToPlayer.Count == 0) {
				isNavigatingToPlayer = false;
				return;
			}
			
			nextWaypoint = _pathToPlayer[0];
		}
		
		// If the sidekick is inside solid geometry, it snaps to the player. The steering below
		// still runs this step, toward the waypoint from the old position.
		if (Pathfinder.IsPointSolid(currentPosition))
			TeleportToPlayer();
		
		Vector3 direction = (nextWaypoint - currentPosition).normalized;
		_rigidbody.angularVelocity = Vector3.zero;
		// Navigation ignores the rapid-speed multiplier and moves at a constant
		// navigatingToPlayerSpeed toward the waypoint.
		_motor.TargetVelocity = direction * navigatingToPlayerSpeed;
		
		// Stick input cancels navigation only near the player, so input far away does not stop the
		// return trip.
		if (Vector3.Distance(currentPosition, Player.Current.transform.position) <= interruptNavigatingToPlayerWithinRange) {
			if (
				!Mathf.Approximately(inputDevice.LeftStickX, 0.0f) ||
				!Mathf.Approximately(inputDevice.LeftStickY, 0.0f)) {
				isNavigatingToPlayer = false;
				return;
			}
		}
	}
	
	
	private void FixedUpdate_WhilstUnderPlayerControl() {
		if (Player.Current == null) {
			return;
		}
		
		Vector3 currentPosition = transform.position;
		Vector3 playerPosition = Player.Current.transform.position;
		
		var device = InputManager.ActiveDevice;
		// The Vector2 stick value becomes a velocity with zero z.
		Vector2 inputVector = device.LeftStick.Value;
		
		if (rapidSpeedEnabled) {
			// For example, moveSpeed 5 with a full stick and adjustableSpeedRate 1.5 gives a speed
			// of 7.5.
			_motor.TargetVelocity = inputVector * moveSpeed * adjustableSpeedRate;
			_rigidbody.angularVelocity = Vector3.zero;
		}
		else {
			_motor.TargetVelocity = inputVector * moveSpeed;
			_rigidbody.angularVelocity = Vector3.zero;
		}
		
		// Once the sidekick is beyond maximumRangeFromPlayer, it tries a path first. The first
		// returned point is dropped before following, and when no path exists the sidekick snaps
		// to the player.
		if (Vector3.Distance(currentPosition, playerPosition) > maximumRangeFromPlayer) {
			isNavigatingToPlayer = Pathfinder.FindPath(currentPosition, playerPosition, _pathToPlayer);
			if (isNavigatingToPlayer)
				_pathToPlayer.RemoveAt(0);
			else
				TeleportToPlayer();
		}
		
		// Reflects the motor's own moving state, so the animation also plays while the sidekick is
		// pushed without input.
		animator.SetBool(AnimatorPropertyKeys.Moving, _motor.IsMoving);
	}
	
	/// <summary>
	/// Snaps to the player's exact position and ends any navigation, so the next physics step runs
	/// in control mode.
	/// </summary>
	private void TeleportToPlayer() {
		transform.position = Player.Current.transform.position;
		isNavigatingToPlayer = false;
	}
}
