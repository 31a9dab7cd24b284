/*
 * Runs one enemy: its Start coroutine loops forever, and while Player.Current is in line of sight
 * it moves the enemy for a random stretch, turns it toward the player, fires and then waits the
 * shot delay. TakeDamage lowers HP through the HP property, whose setter calls Die at zero. Die
 * spawns death effects, XP numbers and drops, can turn sprite children into loose physics parts,
 * and destroys the object. Difficulty is read once from PlayerPrefs in Start and picks both the
 * speed modifier and which XP fields a kill credits. With useJPS set, FixedUpdate also steers the
 * motor and follows a Pathfinder path when the player is far away. Update handles timed item drops
 * and the health meter, and the collision callbacks deal touch damage on a shared cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Rotorz.FreeScripts;

/// <summary>
/// All tuning lives in serialized fields grouped under inspector headers. The private fields hold
/// runtime state that the Start coroutine, FixedUpdate, Update and the damage path share.
/// </summary>
public class GenericEnemy : MonoBehaviour, Damageable {
    // Basic
    [Header("-------------------- BASIC", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected int startingHP = 2;
    [SerializeField]
    protected bool showHealthMeter;
    [SerializeField]
    protected GameObject healthMeterGameObject;
    /// <summary>
    /// Fraction of startingHP left, written each Update only while showHealthMeter is on.
    /// </summary>
    float percentHP;

    [SerializeField]
    protected float timeObjectTurnsRedOnTakeDamage = 0.05f;
    [SerializeField]
    protected float timeTillDestroyDeathPrefab = 1.0f;
    [SerializeField]
    protected bool isEnemyStationary;
    [SerializeField]
    protected float maxDisatanceEnemyCanSeePlayer = 10.0f;
    /// <summary>
    /// Awake overwrites this initializer with twice the inspector vision distance, so 10 becomes
    /// 20, and AlarmMe installs that doubled value.
    /// </summary>
    float maxDistanceEnhanced = 1.23f;

    [Space(20, order = 0), SerializeField]
    protected int XpPlayerEasy;
    [SerializeField]
    protected int XpPlayerMedium;
    [SerializeField]
    protected int XpPlayerHard;
    [SerializeField]
    protected int XpPlayerImpossible;


    /// <summary>
    /// Same difficulty mapping as the player fields, used when the killing hit names "Sidekick".
    /// </summary>
    [SerializeField]
    protected int XpSidekickEasy;
    [SerializeField]
    protected int XpSidekickMedium;
    [SerializeField]
    protected int XpSidekickHard;
    [SerializeField]
    protected int XpSidekickImpossible;
    [SerializeField]
    protected bool ShowXpNumberPrefabOnDeath;
    [SerializeField]
    protected GameObject xpNumberPrefab;
    /// <summary>
    /// SetXpNumber sets this on every hit from "Player" or "Sidekick", and Die shows it in the XP
    /// number. A hit from anyone else leaves the last value, which is 0 if no such hit came first.
    /// </summary>
    int XpAmountOnDeath;


    [Space(20, order = 0), SerializeField]
    protected GameObject healthBoostPrefab;
    [SerializeField]
    protected bool isBloodPrefabPooled;
    [SerializeField]
    protected GameObject bloodPrefab;
    [SerializeField]
    protected bool isDeathPrefabPooled;
    [SerializeField]
    protected GameObject deathPrefab;
    /// <summary>
    /// Radius of the SphereCollider that Die adds to each loose body part.
    /// </summary>
    [SerializeField]
    protected float radiusOfTheDeadBodyPartsCollider = 0.1f;
    [SerializeField]
    protected float dragOnBodyParts = 1.0f;

    [Space(20, order = 0), SerializeField]
    protected bool isEnemyAggressive;
    [SerializeField]
    protected bool isEnemyDefensive;
    [Space(20, order = 0), SerializeField]
    protected bool seeThroughObjects;
    [SerializeField]
    protected bool enemyVisionLimitedToDistanceOfPlayer;

    /// <summary>
    /// Set by AlarmMe. It lets OnTriggerEnter ignore further alarm objects and, with useJPS,
    /// switches on the FixedUpdate steering.
    /// </summary>
    [Space(20, order = 0)]
    bool thisEnemyHasAlreadyBeenAlarmed;
    [SerializeField]
    protected bool soundAlarmWhenHit;
    [SerializeField]
    protected bool isSoundAlarmPrefabPooled;
    [SerializeField]
    protected GameObject soundAlarmPrefab;

    [Space(20, order = 0), SerializeField]
    protected bool leaveDeadBodyBehind;
    [SerializeField]
    protected bool bodyPartsDisappearAfterSomeTime;
    [SerializeField]
    protected bool dontMakeExplodedPartsRed;
    [SerializeField]
    protected bool leaveGibletsBehind;
    [SerializeField]
    protected GameObject gibletsPrefab;
    [SerializeField]
    protected bool leaveHeadBehind;
    [SerializeField]
    protected GameObject headPrefab;

    [Space(20, order = 0), SerializeField]
    protected GameObject legacyCharacter;

    [Space(20, order = 0), SerializeField]
    protected bool addToKillTotalOnDeath;
    /// <summary>
    /// Read from PlayerPrefs in Start and 0 until then.
    /// </summary>
    int currentDifficulty;

    // Movement
    [Header("-------------------- MOVEMENT", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected float turnRate = 90.0f;
    /// <summary>
    /// Start overwrites this with a random value between minMoveSpeed and maxMoveSpeed, or 0 when
    /// stationary, times the difficulty modifier. AlarmMe can double it later for unarmed enemies.
    /// </summary>
    [SerializeField]
    protected float moveSpeed = 5.0f;
    [SerializeField]
    protected float minMoveSpeed = 5.0f;
    [SerializeField]
    protected float maxMoveSpeed = 5.0f;
    [SerializeField]
    protected float easyMoveSpeedModifier = 1.0f;
    [SerializeField]
    protected float mediumMoveSpeedModifier = 1.0f;
    [SerializeField]
    protected float hardMoveSpeedModifier = 1.0f;
    [SerializeField]
    protected float impossibleMoveSpeedModifier = 1.0f;
    [SerializeField]
    protected float timeToWaitBeforeFacingPlayer = 0.25f;
    [SerializeField]
    protected float wallStopDistance = 1.0f;
    /// <summary>
    /// The default 1 is a bitmask that selects only layer 0. The movement loop stops the motor
    /// while a ray of wallStopDistance along the chosen direction hits this mask.
    /// </summary>
    [SerializeField]
    protected LayerMask wallLayerMask = 1;

    // Shooting
    [Header("-------------------- SHOOTING", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected bool shoots = true;
    [SerializeField]
    protected AudioClip shootSfx;
    [SerializeField]
    protected Transform muzzle;
    [SerializeField]
    protected SpriteRenderer mainSpriteforMultiShotColorChange;
    [SerializeField]
    protected AudioClip[] speakSFX;
    [SerializeField]
    protected int bulletsToShoot = 1;
    /// <summary>
    /// Total degrees the muzzle turns over one volley, split evenly between the bullets.
    /// </summary>
    [SerializeField]
    protected float multiShotRadius;
    [SerializeField]
    protected bool useMultiShotDelay = true;
    [SerializeField]
    protected float multiShotDelay = 0.5f;
    [SerializeField]
    protected Bullet bulletPrefab;
    /// <summary>
    /// Each visible pass of the Start loop overwrites the inspector value with a random value
    /// between the Min and Max below, or with 0 for a stationary enemy.
    /// </summary>
    [SerializeField, Tooltip("'Time Move Between Shots' is the length in seconds the enemy will attempt to move towards the player, if within sight and agressive. For something like rapid-fire machinegun, this should be very small like 0.05 - note: this is further affected by each weapon's fire rate")]
    public float timeMoveBetweenShots;
    [SerializeField]
    protected float timeMoveBetweenShotsMin = 0.125f;
    [SerializeField]
    protected float timeMoveBetweenShotsMax = 1.0f;
    /// <summary>
    /// Wait after each shooting pass. When enemyFiresPlayerWeapon is set, setFireRate replaces it
    /// with the chosen weapon's rate, so the FireRate fields are seconds between shots.
    /// </summary>
    [SerializeField]
    protected float delayInSecondsBetweenShots = 0.5f;

    [Header("-------------------- WEAPONS", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected bool enemyHasNoWeapons;
    public WeaponType weaponType;
    /// <summary>
    /// Copied from weaponType once in Start, so later changes to weaponType have no effect on
    /// firing.
    /// </summary>
    WeaponType currentWeaponType;
    public bool enemyHasWeaponKickBack;
    public float weaponCameraShake;
    public float lengthOfCameraShakeInSeconds;

    // Damage
    [Header("-------------------- DAMAGE", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected int damageInflictedOnTouch = 1;
    /// <summary>
    /// Grows in Update and is reset by touch damage. A touch hits only after this exceeds
    /// damageInterval, so just over 2 seconds with the default.
    /// </summary>
    float secondsSinceLastDamage;
    public float damageInterval = 2.0f;
    public bool playFireAnimationOnTouch;

    // Drops
    [Header("-------------------- DROPS", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected bool dropItemAfterSomeTime;
    [SerializeField]
    protected bool repeatDropingItem;
    [SerializeField]
    protected bool isDropItemPrefabPooled;
    [SerializeField]
    protected GameObject dropItemAfterSomeTimePrefab;
    /// <summary>
    /// Interval in seconds for the timed drop in Update.
    /// </summary>
    [SerializeField]
    protected float secondsItemInSeconds = 5.0f;
    float secondsSinceLastItemDrop;
    /// <summary>
    /// Cleared after the first timed drop when repeatDropingItem is off, which ends timed drops for
    /// this enemy.
    /// </summary>
    bool keepRepeatingTheItemDrop = true;

    [SerializeField]
    protected bool dropItemOnDeath;
    [SerializeField]
    protected bool isDropItemDeathPrefabPooled;
    [SerializeField]
    protected GameObject dropItemOnDeathPrefab;
    /// <summary>
    /// Percent chance per death, compared with a roll of 1 to 100. 25 drops on rolls 1 to 25, 0
    /// never drops, and 100 or more always drops.
    /// </summary>
    [SerializeField]
    protected int chanceToDropItemOnDeath = 25;

    // Spawn Points
    [Header("-------------------- SPAWN POINTS", order = 1), Space(20, order = 0), Space(20, order = 2)]
    [SerializeField]
    protected bool enemyFiresPlayerWeapon;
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

    [Space(20, order = 0)]
    public bool isBrassBitPrefabPooled;
    [SerializeField]
    protected GameObject brassBit;
    [SerializeField]
    protected Transform brassSpawnPoint;

    /// <summary>
    /// When set, each player weapon spawns from the "Projectiles" pool using the prefab registered
    /// there under the bullet prefab's name. The pool must hold a prefab by that name.
    /// </summary>
    public bool isBulletPrefabsPooled;

    // Weapons
    [SerializeField]
    protected Bullet gunBulletPrefab;
    [SerializeField]
    protected AudioSource gunFireSFX;
    public float gunFireRate = 0.5f;

    [SerializeField]
    protected Bullet machineGunBulletPrefab;
    [SerializeField]
    protected AudioSource machineGunFireSFX;
    public float machineGunFireRate = 0.1f;

    [SerializeField]
    protected Bullet shotgunBulletPrefab;
    [SerializeField]
    protected AudioSource shotgunFireSFX;
    public float shotgunFireRate = 0.5f;

    [SerializeField]
    protected Bullet superShotgunBulletPrefab;
    [SerializeField]
    protected AudioSource superShotgunFireSFX;
    public float superShotgunFireRate = 0.5f;

    [SerializeField]
    protected Bullet rocketLauncherBulletPrefab;
    [SerializeField]
    protected AudioSource rocketLauncherFireSFX;
    public float rocketLauncherFireRate = 0.5f;

    [SerializeField]
    protected Bullet flamethrowerBulletPrefab;
    [SerializeField]
    protected AudioSource flamethrowerFireSFX;
    public float flamethrowerFireRate = 0.1f;
    /// <summary>
    /// Largest angle in degrees, either side of the spawn point's rotation about Z, for each flame.
    /// grenadeArc and lightningArc work the same way.
    /// </summary>
    public float flameArc = 30.0f;

    [SerializeField]
    protected Bullet grenadeBulletPrefab;
    [SerializeField]
    protected AudioSource grenadeFireSFX;
    public float grenadeFireRate = 0.5f;
    public float grenadeArc = 30.0f;

    [SerializeField]
    protected Bullet lightningBulletPrefab;
    [SerializeField]
    protected AudioSource lightningFireSFX;
    public float lightningFireRate = 0.5f;
    public float lightningArc = 15.0f;

    [SerializeField]
    protected Bullet knifeBulletPrefab;
    [SerializeField]
    protected AudioSource knifeFireSFX;
    public float knifeFireRate = 0.1f;
    public float knifeKickBack;

    [SerializeField]
    protected Bullet chainsawBulletPrefab;
    [SerializeField]
    protected AudioSource chainsawFireSFX;
    public float chainsawFireRate = 0.25f;
    public float chainsawKickBack;

    // JPS
    [Header("-------------------- JPS", order = 1), Space(20, order = 0), Space(20, order = 2)]
    public bool useJPS;
    public bool alwaysUseJPS;
    /// <summary>
    /// Beyond this distance the non-navigating steering asks Pathfinder for a path to the player.
    /// </summary>
    public float maximumRangeFromPlayer = 6.0f;
    public float interruptNavigatingToPlayerWithinRange = 3.0f;
    /// <summary>
    /// Speed used while following a path, in place of moveSpeed.
    /// </summary>
    public float navigatingToPlayerSpeed = 5.0f;
    /// <summary>
    /// Chooses which of the two FixedUpdate routines runs.
    /// </summary>
    bool isNavigatingToPlayer;   
    /// <summary>
    /// Waypoints still to reach. Pathfinder.FindPath fills the list and the navigation routine
    /// consumes it from the front.
    /// </summary>
    List<Vector3> _pathToPlayer = new List<Vector3>();

    // Other
    protected Vector3 lastDamageVelocity;
    /// <summary>
    /// Backing field for HP. Write through the HP property so that a drop to 0 calls Die.
    /// </summary>
    protected int _hp;

    /// <summary>
    /// Cached in Awake. The movement loop checks _animator, _audio and _motor for null before each
    /// use.
    /// </summary>
    Animator _animator;
    AudioSource _audio;
    Rigidbody _rigidbody;
    SimpleMotor _motor;

    /// <summary>
    /// Every hit on a living enemy spawns blood and, if enabled, an alarm object before HP changes. whatTypeOfBullet
    /// 1 to 7 selects the weapon kill counter, and any other value counts no weapon.
    /// whoDidTheDamage must be exactly "Player" or "Sidekick" to credit kills and XP.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0) {
        // A hit that lands after HP has reached 0 (the destroy waits for the end of the frame)
        // does nothing, so Die and the death statistics run once.
        if (HP <= 0) {
            return;
        }

        // Blood spawns one unit along -Z from the hit point. An unpooled copy is destroyed after 1
        // second, and a pooled one is not despawned here.
        if (isBloodPrefabPooled) {
            Transform enemyPoolBlood = PoolManager.Pools["Projectiles"].Spawn(bloodPrefab, position - Vector3.forward, transform.rotation);
        } else {
            GameObject itemInstantiateBlood = Instantiate(bloodPrefab, position - Vector3.forward, transform.rotation);
            Destroy(itemInstantiateBlood.gameObject, 1.0f);
        }

        // The alarm object spawns at the enemy's own position, not at the hit point.
        if (soundAlarmWhenHit) {
            if (isSoundAlarmPrefabPooled) {
                Transform enemyPoolSoundAlarm = PoolManager.Pools["Projectiles"].Spawn(soundAlarmPrefab, transform.position, Quaternion.identity);
            } else {
                GameObject itemInstantiateSoundAlarm = Instantiate(soundAlarmPrefab, transform.position, Quaternion.identity);
                Destroy(itemInstantiateSoundAlarm.gameObject, 1.0f);
            }
        }
        // The XP amount has to be set before HP changes, because the HP setter calls Die and Die
        // shows XpAmountOnDeath.
        SetXpNumber(whoDidTheDamage);
        // Every accepted hit alarms the enemy, even one that has already been alarmed.
        AlarmMe();

        // Kept for Die, which pushes loose body parts along this velocity.
        lastDamageVelocity = velocity;

        // Clamped at 0 here and again in the setter. For example, HP 2 hit for 5 gives -3, which
        // is stored as 0 and calls Die.
        int newHP = HP - damageReceived;
        if (newHP < 0) {
            HP = 0;
        } else {
            HP = newHP;
        }

        // Die has already run inside the setter by this point, but Destroy waits for the end of
        // the frame, so the statistics below still run. Types 6 and 7 count only in the overall
        // totals, never per attacker.
        if (HP <= 0) {
            if (whatTypeOfBullet == 1) { // Gun - 1
                LevelControl.IncrementEnemyDeathsByBulletTotal();
            } else if (whatTypeOfBullet == 2) { // RocketLauncher - 2
                LevelControl.IncrementEnemyDeathsByRocketsTotal();
            } else if (whatTypeOfBullet == 3) { // Grenade - 3
                LevelControl.IncrementEnemyDeathsByGrenadesTotal();
            } else if (whatTypeOfBullet == 4) { // Flame - 4
                LevelControl.IncrementEnemyDeathsByFlamesTotal();
            } else if (whatTypeOfBullet == 5) { // Knife - 5
                LevelControl.IncrementEnemyDeathsByKnifeTotal();
            } else if (whatTypeOfBullet == 6) { // Mine - 6
                LevelControl.IncrementEnemyDeathsByMineTotal();
            } else if (whatTypeOfBullet == 7) { // Explosion - 7
                LevelControl.IncrementEnemyDeathsByExplosionTotal();
            }

            if (whoDidTheDamage == "Player") {
                if (whatTypeOfBullet == 1) { // Gun - 1
                    LevelControl.IncrementPlayerBulletsKillsTotal();
                } else if (whatTypeOfBullet == 2) { // RocketLauncher - 2
                    LevelControl.IncrementPlayerRocketsKillsTotal();
                } else if (whatTypeOfBullet == 3) { // Grenade - 3
                    LevelControl.IncrementPlayerGrenadesKillsTotal();
                } else if (whatTypeOfBullet == 4) { // Flame - 4
                    LevelControl.IncrementPlayerFlamesKillsTotal();
                } else if (whatTypeOfBullet == 5) { // Knife - 5
                    LevelControl.IncrementPlayerKnifeKillsTotal();
                }

                // Same difficulty mapping as SetXpNumber, so the XP credited here matches the
                // number Die displayed.
                if (currentDifficulty == 4) {
                    LevelControl.IncrementXPTotal(XpPlayerImpossible);
                } else if (currentDifficulty == 3) {
                    LevelControl.IncrementXPTotal(XpPlayerHard);
                } else if (currentDifficulty == 1) {
                    LevelControl.IncrementXPTotal(XpPlayerEasy);
                } else {
                    LevelControl.IncrementXPTotal(XpPlayerMedium);
                }
            } else if (whoDidTheDamage == "Sidekick") {
                if (whatTypeOfBullet == 1) { // Gun - 1
                    LevelControl.IncrementSidekickBulletsKillsTotal();
                } else if (whatTypeOfBullet == 2) { // RocketLauncher - 2
                    LevelControl.IncrementSidekickRocketsKillsTotal();
                } else if (whatTypeOfBullet == 3) { // Grenade - 3
                    LevelControl.IncrementSidekickGrenadesKillsTotal();
                } else if (whatTypeOfBullet == 4) { // Flame - 4
                    LevelControl.IncrementSidekickFlamesKillsTotal();
                } else if (whatTypeOfBullet == 5) { // Knife - 5
                    LevelControl.IncrementSidekickKnifeKillsTotal();
                }


                if (currentDifficulty == 4) {
                    LevelControl.IncrementXPTotal(XpSidekickImpossible);
                } else if (currentDifficulty == 3) {
                    LevelControl.IncrementXPTotal(XpSidekickHard);
                } else if (currentDifficulty == 1) {
                    LevelControl.IncrementXPTotal(XpSidekickEasy);
                } else {
                    LevelControl.IncrementXPTotal(XpSidekickMedium);
                }
            }
        }
        // Starts on every accepted hit, including the killing one, before the object is removed at
        // the end of the frame.
        StartCoroutine(changeColorOnTakeDamage());
    }

    /// <summary>
    /// Adds HealthBoost and caps the result at startingHP, so HP 1 plus a boost of 5 with
    /// startingHP 2 gives 2. The boost effect spawns only when HP was not already equal to
    /// startingHP. The result goes through the HP setter, so a total of 0 or less calls Die.
    /// </summary>
    public void EnemyReceiveHealth(int HealthBoost) {
        int newHP = HP + HealthBoost;

        if (HP != startingHP && healthBoostPrefab != null) {
            GameObject itemInstantiate = Instantiate(healthBoostPrefab, transform.position - Vector3.forward, Quaternion.identity);
        }

        if (newHP > startingHP) {
            HP = startingHP;
        } else {
            HP = newHP;
        }
    }

    /// <summary>
    /// Any name other than exactly "Player" or "Sidekick" leaves XpAmountOnDeath unchanged.
    /// </summary>
    public void SetXpNumber(string whoDidTheDamage) {
        if (whoDidTheDamage == "Player") {
            if (currentDifficulty == 4) {
                XpAmountOnDeath = XpPlayerImpossible;
            } else if (currentDifficulty == 3) {
                XpAmountOnDeath = XpPlayerHard;
            } else if (currentDifficulty == 1) {
                XpAmountOnDeath = XpPlayerEasy;
            } else {
                XpAmountOnDeath = XpPlayerMedium;
            }
        } else if (whoDidTheDamage == "Sidekick") {
            if (currentDifficulty == 4) {
                XpAmountOnDeath = XpSidekickImpossible;
            } else if (currentDifficulty == 3) {
                XpAmountOnDeath = XpSidekickHard;
            } else if (currentDifficulty == 1) {
                XpAmountOnDeath = XpSidekickEasy;
            } else {
                XpAmountOnDeath = XpSidekickMedium;
            }
        }
    }

    /// <summary>
    /// An armed enemy gets twice its vision distance, becomes aggressive and sees through
    /// obstacles. An unarmed enemy instead doubles its move speed on every call, so repeated hits
    /// keep compounding it. For example, speed 5 becomes 10 after one hit and 20 after two. Either
    /// way the enemy counts as alarmed, so later alarm objects leave it alone.
    /// </summary>
    public void AlarmMe() {
        if (!enemyHasNoWeapons) {
            maxDisatanceEnemyCanSeePlayer = maxDistanceEnhanced; // This makes general enemies much more sensitive if attacked
            isEnemyAggressive = true;
            seeThroughObjects = true;
            thisEnemyHasAlreadyBeenAlarmed = true;
        } else {
            moveSpeed = moveSpeed * 2;
            thisEnemyHasAlreadyBeenAlarmed = true;
        }     
    }

    // Color Change
    IEnumerator changeColorOnTakeDamage() {
        // Sprites tagged DestroyThisBodyPartOnDeath keep their color. Every other child sprite
        // turns red and, after timeObjectTurnsRedOnTakeDamage seconds, goes back to white rather
        // than to its earlier color.
        SpriteRenderer[] spriteRendererComponents = GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) {
            if (!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
                if (!dontMakeExplodedPartsRed) {
                    spriteRenderer.color = Color.red;
                } else  {
                    spriteRenderer.color = Color.red;
                }
            }
        }

        yield return new WaitForSeconds(timeObjectTurnsRedOnTakeDamage);

        foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) {
            if (!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
                spriteRenderer.color = Color.white;
            }
        }
    }

    // Enemy Is Alive
    protected int HP {
        get { return _hp; }
        // Negative values are stored as 0, and every write that ends at 0 calls Die. If startingHP
        // is 0 or less, the assignment in Start kills the enemy at once.
        set {
            _hp = Mathf.Max(0, value);

            if (_hp == 0) {
                Die();
            }
        }
    }

    /// <summary>
    /// Called from the HP setter. It ends by destroying the whole object, so anything that must
    /// outlive the enemy is spawned or detached first.
    /// </summary>
    public void Die() {
        // The death effect spawns one unit along -Z. An unpooled copy lives for
        // timeTillDestroyDeathPrefab seconds.
        if (isDeathPrefabPooled) {
            Transform itemInstantiate = PoolManager.Pools["Projectiles"].Spawn(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
        } else {
            GameObject itemInstantiate = Instantiate(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
            Destroy(itemInstantiate.gameObject, timeTillDestroyDeathPrefab);
        }

        // The XP number always comes from the pool, whatever the other pooled flags say, and its
        // prefab needs an XpNumber component.
        if (xpNumberPrefab != null && ShowXpNumberPrefabOnDeath) {
            Transform itemInstantiate = PoolManager.Pools["Projectiles"].Spawn(xpNumberPrefab, transform.position, Quaternion.identity);
            itemInstantiate.gameObject.GetComponent<XpNumber>().UpdateGetXP(XpAmountOnDeath);
        }

        if (addToKillTotalOnDeath) {
            LevelControl.IncrementKillTotal();
        }

        if (dropItemOnDeath) {
            // The integer overload of Range excludes its upper bound, so the roll is 1 to 100.
            int randomChanceToDrop = UnityEngine.Random.Range(1, 101);
            if (chanceToDropItemOnDeath >= randomChanceToDrop) {
                if (isDropItemDeathPrefabPooled) {
                    Transform itemInstantiate = PoolManager.Pools["Projectiles"].Spawn(dropItemOnDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
                } else {
                    GameObject itemInstantiate = Instantiate(dropItemOnDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
                }
                secondsSinceLastItemDrop = 0.0f;
            }
        }

        // Each sprite child that has no Shadow and is not tagged DestroyThisBodyPartOnDeath is
        // unparented so that it survives the Destroy below. It is then made visible and gets its
        // own collider and a Rigidbody on the Brass layer.
        if (leaveDeadBodyBehind) {
            SpriteRenderer[] spriteRendererComponents = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer spriteRenderer in spriteRendererComponents) {
                if (!spriteRenderer.GetComponent<Shadow>()) {
                    if (!spriteRenderer.gameObject.CompareTag("DestroyThisBodyPartOnDeath")) {
                        spriteRenderer.transform.parent = null;
                        spriteRenderer.GetComponent<Renderer>().enabled = true;

                        SphereCollider deadBodyPartCollider = (SphereCollider)spriteRenderer.gameObject.AddComponent(typeof(SphereCollider));
                        deadBodyPartCollider.radius = radiusOfTheDeadBodyPartsCollider;

                        Rigidbody deadBodyPartRigidbody = (Rigidbody)spriteRenderer.gameObject.AddComponent(typeof(Rigidbody));
                        deadBodyPartRigidbody.gameObject.layer = LayerMask.NameToLayer("Brass");
                        deadBodyPartRigidbody.angularDrag = 1.0f;
                        deadBodyPartRigidbody.drag = dragOnBodyParts;
                        // Only rotation about Z stays free, so the parts spin in the plane.
                        deadBodyPartRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                        // The force mixes a random push of length 10 with ten times the last hit's
                        // velocity. A hit velocity of (2,0,0) adds (20,0,0) to a vector of length
                        // 10 pointing any way.
                        deadBodyPartRigidbody.AddForce(UnityEngine.Random.onUnitSphere * -10 + lastDamageVelocity * 10);

                        // Parts tagged BlownOffHead stay white. The others turn red unless
                        // dontMakeExplodedPartsRed is set.
                        if (spriteRenderer.gameObject.CompareTag("BlownOffHead")) {
                            spriteRenderer.color = Color.white;
                        } else if (!dontMakeExplodedPartsRed) {
                            spriteRenderer.color = Color.red;
                        } else {
                            spriteRenderer.color = Color.white;
                        }

                        if (bodyPartsDisappearAfterSomeTime) {
                            spriteRenderer.gameObject.AddComponent<DestroyBodyPartsAfterSomeRandomTimeOut>();
                        }
                    }
                }
            }
        }

        // Giblets and the head always come from the pool, whatever the pooled flags say.
        if (leaveGibletsBehind) {
            Transform itemInstantiateGiblets = PoolManager.Pools["Projectiles"].Spawn(gibletsPrefab, transform.position - Vector3.forward, Quaternion.identity);
        }

        if (leaveHeadBehind) {
            Transform itemInstantiateHeadBehind = PoolManager.Pools["Projectiles"].Spawn(headPrefab, transform.position - Vector3.forward, Quaternion.identity);
        }

        // Destroy is deferred to the end of the frame, which is why TakeDamage can keep running
        // after this returns.
        Destroy(gameObject);      
    }

    /// <summary>
    /// Casts one ray from the enemy toward the player, as long as the distance between them, using
    /// the default raycast layers.
    /// </summary>
    protected bool canSeePlayer { 
        get {
            if (Player.Current == null) {
                return false; // No Player, can't see him
            }

            Vector3 direction = Player.Current.transform.position - transform.position;
            RaycastHit rcHit; // Raycast hit information
            // With nothing in between the result is true at once, without checking
            // maxDisatanceEnemyCanSeePlayer. The distance limit applies only after a hit on the
            // player or when seeThroughObjects is set.
            if (!Physics.Raycast(transform.position, direction, out rcHit, direction.magnitude)) {
                return true; // No obstructions, can see player
            }

            // The first collider hit may be the player itself. With seeThroughObjects set, any
            // obstruction is ignored.
            if (rcHit.collider.transform == Player.Current.transform || seeThroughObjects) {
                if (enemyVisionLimitedToDistanceOfPlayer) {
                    return (direction.magnitude < maxDisatanceEnemyCanSeePlayer);
                }
                return true; // Can see player directly
            }

            return false; // can't see player
        }
    }

    // Face player
    protected void FacePlayer() {
        // With no player the target stays at the current rotation, so delta is 0 and Moving is
        // cleared.
        Quaternion look = transform.rotation;
        if (Player.Current != null) {
            look = transform.GetLookAt2DRotation(Player.Current.transform.position);
        }
        float delta = Quaternion.Angle(look, transform.rotation);
        if (_animator != null) {
            // Moving stays true while any angle remains, so an enemy turning in place plays its
            // walking animation.
            _animator.SetBool("Moving", delta > 0);
        }
        // Turns at most turnRate * deltaTime degrees per call, for example 1.5 degrees at 90 and
        // 60 frames per second. A turn therefore finishes only when this is called over several
        // frames.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turnRate * Time.deltaTime);
    }

    // Lifecycle
    void Awake() {
        _animator = GetComponent<Animator>();
        _audio = GetComponent<AudioSource>();
        _rigidbody = GetComponent<Rigidbody>();
        _motor = GetComponent<SimpleMotor>();
        // Reads the inspector vision distance before any AlarmMe call can replace it.
        maxDistanceEnhanced = maxDisatanceEnemyCanSeePlayer * 2;
    }



    /// <summary>
    /// The WaitForSeconds is rebuilt only when the delay value changes, so repeated shots reuse one
    /// object. The cached value starts at 0, so a delay of exactly 0 never builds one and the
    /// property returns null, which a coroutine treats as a one-frame wait.
    /// </summary>
    object _delayInSecondsBetweenShotsEntry;
    float _delayInSecondsBetweenShotsEntryValue;
    object DelayInSecondsBetweenShotsEntry {
        get {
            if (_delayInSecondsBetweenShotsEntryValue != delayInSecondsBetweenShots) {
                _delayInSecondsBetweenShotsEntryValue = delayInSecondsBetweenShots;
                _delayInSecondsBetweenShotsEntry = new WaitForSeconds(delayInSecondsBetweenShots);
            }
            return _delayInSecondsBetweenShotsEntry;
        }
    }

    /// <summary>
    /// Same caching for the pause between bullets of a multi-shot volley.
    /// </summary>
    object _multiShotDelayEntry;
    float _multiShotDelayEntryValue;
    object MultiShotDelayEntry {
        get {
            if (_multiShotDelayEntryValue != multiShotDelay) {
                _multiShotDelayEntryValue = multiShotDelay;
                _multiShotDelayEntry = new WaitForSeconds(multiShotDelay);
            }
            return _multiShotDelayEntry;
        }
    }

    /// <summary>
    /// A coroutine that never ends on its own. It stops when the object is destroyed.
    /// </summary>
    IEnumerator Start() {
        if (isEnemyStationary) {
            moveSpeed = 0;
        } else {
            // The float overload of Range includes both ends. For example, min 4 and max 6 may
            // give 5, which a hard modifier of 1.5 turns into 7.5.
            moveSpeed = UnityEngine.Random.Range(minMoveSpeed, maxMoveSpeed);
        }

        // A missing key gives 0, which falls to the medium branch, as do 2 and every other value
        // not handled above.
        currentDifficulty = PlayerPrefs.GetInt("difficulty");
        if (currentDifficulty == 4) {
            moveSpeed = moveSpeed * impossibleMoveSpeedModifier;
        } else if (currentDifficulty == 3) {
            moveSpeed = moveSpeed * hardMoveSpeedModifier;
        } else if (currentDifficulty == 1) {
            moveSpeed = moveSpeed * easyMoveSpeedModifier;
        } else {
            moveSpeed = moveSpeed * mediumMoveSpeedModifier;
        }

        // HP is set here and not in Awake; until then it is 0, so TakeDamage ignores hits.
        HP = startingHP;

        // The weapon and its fire delay are chosen here, once per enemy.
        if (enemyFiresPlayerWeapon) {
            currentWeaponType = weaponType;
            setFireRate();
        }

        while (true) {
            // Each pass either runs a move, hesitate, shoot and wait cycle while the player is
            // visible, or halts the enemy and checks again next frame.
            if (canSeePlayer) {
                // Holds the offset from the enemy to the player, not a position.
                Vector3 targetPosition = transform.position;
                if (Player.Current != null) {
                    targetPosition = Player.Current.transform.position - transform.position;
                }

                Vector3 dir = ((Vector3)UnityEngine.Random.insideUnitCircle + transform.up).normalized;
                // Aggressive adds the offset, so the direction leans toward the player. Defensive
                // subtracts twice the offset, so it leans away. Otherwise the enemy wanders along
                // its own up axis. For an offset of (3,0,0), aggressive points near +X and
                // defensive near -X, because the random part adds a length of at most 1 before
                // normalizing.
                if (isEnemyAggressive) {
                    dir = ((Vector3)UnityEngine.Random.insideUnitCircle - targetPosition * -1).normalized;
                } else if (isEnemyDefensive) {
                    dir = ((Vector3)UnityEngine.Random.insideUnitCircle - targetPosition * 2).normalized;
                } else {
                    dir = ((Vector3)UnityEngine.Random.insideUnitCircle + transform.up).normalized;
                }

                // A new movement duration on each pass. For a stationary enemy Range(0, 0) is 0,
                // so the movement loop below is skipped.
                timeMoveBetweenShots = UnityEngine.Random.Range(timeMoveBetweenShotsMin, timeMoveBetweenShotsMax);
                if (isEnemyStationary) {
                    timeMoveBetweenShots = UnityEngine.Random.Range(0, 0);
                }


                // The direction stays fixed for the whole stretch. Only the wall check runs each
                // frame, stopping the motor while a wall lies within wallStopDistance along that
                // direction and resuming if the wall clears.
                for (float t = 0; t < timeMoveBetweenShots; t += Time.deltaTime) {
                    if (Physics.Raycast(transform.position, dir, wallStopDistance, wallLayerMask)) {
                        if (_motor != null) {
                            _motor.TargetVelocity = Vector3.zero;
                        }
                        if (_animator != null) {
                            _animator.SetBool("Moving", false);
                        }
                        if (_audio != null) {
                            _audio.enabled = false;
                        }
                        if (legacyCharacter != null) {
                            legacyCharacter.GetComponent<Animation>().CrossFade("Idle");
                        }
                    } else {
                        if (_motor != null) {
                            _motor.TargetVelocity = dir * moveSpeed;
                        }
                        if (_animator != null) {
                            _animator.SetBool("Moving", true);
                        }
                        if (_audio != null) {
                            _audio.enabled = true;
                        }
                        if (legacyCharacter != null) {
                            legacyCharacter.GetComponent<Animation>().CrossFade("Walk");
                        }
                    }
                    FacePlayer();
                    yield return null;

                }

                // Stop moving
                if (_animator != null) {
                    _animator.SetBool("Moving", false);
                }
                if (_audio != null) {
                    _audio.enabled = false;
                }
                if (legacyCharacter != null) {
                    legacyCharacter.GetComponent<Animation>().CrossFade("Idle");
                }
                if (_motor != null) {
                    _motor.TargetVelocity = Vector3.zero;
                }

                // Hesitate before shooting
                for (float t = 0; t < timeToWaitBeforeFacingPlayer; t += Time.deltaTime) {
                    // Keeps turning toward the player for timeToWaitBeforeFacingPlayer seconds
                    // before firing.
                    FacePlayer();
                    yield return null;
                }

                // Three firing modes: one of the player's weapon types, a volley of several
                // bulletPrefab shots, or a single bulletPrefab shot.
                if (shoots) {
                    if (enemyFiresPlayerWeapon) {
                        // Knife uses its own trigger, flamethrower and grenade fire with no
                        // trigger, and every other weapon uses the shared Fire key.
                        if (currentWeaponType == WeaponType.Knife) {
                            _animator.SetTrigger("FireKnife");
                        } else if (currentWeaponType != WeaponType.Flamethrower && currentWeaponType != WeaponType.Grenade) {
                            _animator.SetTrigger(AnimatorPropertyKeys.Fire);
                        }  

                        // The legacy character plays the same strike clip for every weapon type.
                        if (legacyCharacter != null) {
                            legacyCharacter.GetComponent<Animation>().CrossFade("Dagger Strike 1");
                        }

                        // Each case plays its sound, spawns one projectile at bulletSpawnPoint and
                        // bumps the matching enemy statistic. Chainsaw and lightning record no
                        // statistic.
                        switch (currentWeaponType) {
                            case WeaponType.Gun:
                                gunFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    // Looks the pooled prefab up by the bullet prefab's name.
                                    // Every case below follows the same pattern.
                                    Transform enemyBulletPrefab = PoolManager.Pools["Projectiles"].prefabs[gunBulletPrefab.name];
                                    Transform enemyBulletInstance = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                } else {                           
                                    Instantiate(gunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                }                   
                                break;
                            case WeaponType.MachineGun:
                                machineGunFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabMachineGun = PoolManager.Pools["Projectiles"].prefabs[machineGunBulletPrefab.name];
                                    Transform enemyBulletInstanceMachineGun = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabMachineGun, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                } else {                               
                                    Instantiate(machineGunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                }
                                break;
                            case WeaponType.Shotgun:
                                shotgunFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabShotgun = PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
                                    Transform enemyBulletInstanceShotgun = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabShotgun, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    // Three counts cover this centre shot plus the left-centre and
                                    // right-centre shots spawned after the switch.
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                } else {
                                    Instantiate(shotgunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                }
                                break;
                            case WeaponType.SuperShotgun:
                                superShotgunFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabSSG = PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
                                    Transform enemyBulletInstanceSSG = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabSSG, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    // Five counts cover this shot plus the four extra spawn points
                                    // used after the switch.
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                } else {
                                    Instantiate(superShotgunBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                    LevelControl.IncrementEnemyBulletsFiredTotal();
                                }
                                break;
                            case WeaponType.RocketLauncher:
                                rocketLauncherFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabRL = PoolManager.Pools["Projectiles"].prefabs[rocketLauncherBulletPrefab.name];
                                    Transform enemyBulletInstanceRL = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabRL, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyRocketsFiredTotal();
                                } else {
                                    Instantiate(rocketLauncherBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyRocketsFiredTotal();
                                }

                                
                                break;
                            case WeaponType.Knife:
                                knifeFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabKnife = PoolManager.Pools["Projectiles"].prefabs[knifeBulletPrefab.name];
                                    Transform enemyBulletInstanceKnife = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabKnife, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyKnifeStabsTotal();
                                } else {
                                    Instantiate(knifeBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                    LevelControl.IncrementEnemyKnifeStabsTotal();
                                }


                                break;
                            case WeaponType.Chainsaw:
                                chainsawFireSFX.Play();

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabChainsaw = PoolManager.Pools["Projectiles"].prefabs[chainsawBulletPrefab.name];
                                    Transform enemyBulletInstanceChainsaw = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabChainsaw, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                } else {
                                    Instantiate(chainsawBulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                                }

                                break;
                            case WeaponType.Flamethrower:
                                // Flame sound must play all the time and loop, regardless of the shoot delay - test by setting fire rate to 0.01
                                if (delayInSecondsBetweenShots < 0.1f) {
                                    // With a delay below 0.1 the sound plays with a chance of
                                    // delay / 0.1, so a delay of 0.05 plays it on about half the
                                    // shots. Longer delays play it every time.
                                    float randomFireSoundFx = UnityEngine.Random.Range(0.0f, 0.1f);
                                    if (randomFireSoundFx < delayInSecondsBetweenShots) {
                                        flamethrowerFireSFX.Play();
                                    }
                                } else {
                                    flamethrowerFireSFX.Play();
                                }
                                

                                // Random spread about Z within plus or minus flameArc degrees,
                                // applied after the spawn point's rotation. With 30, each flame
                                // leaves at any angle from -30 to 30.
                                Quaternion randomArcRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-flameArc, flameArc));
                                Quaternion arcSpread = bulletSpawnPoint.rotation * randomArcRotation;

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabFlame = PoolManager.Pools["Projectiles"].prefabs[flamethrowerBulletPrefab.name];
                                    Transform enemyBulletInstanceFlame = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabFlame, bulletSpawnPoint.position, arcSpread);
                                    LevelControl.IncrementEnemyFlamesFiredTotal();
                                } else {
                                    Instantiate(flamethrowerBulletPrefab, bulletSpawnPoint.position, arcSpread);
                                    LevelControl.IncrementEnemyFlamesFiredTotal();
                                }
                                break;
                            case WeaponType.Grenade:
                                grenadeFireSFX.Play();

                                Quaternion randomArcRotationGrenade = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-grenadeArc, grenadeArc));
                                Quaternion arcSpreadGrenade = bulletSpawnPoint.rotation * randomArcRotationGrenade;

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabGrenade = PoolManager.Pools["Projectiles"].prefabs[grenadeBulletPrefab.name];
                                    Transform enemyBulletInstanceGrenade = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabGrenade, bulletSpawnPoint.position, arcSpreadGrenade);
                                    LevelControl.IncrementEnemyGrenadesThrownTotal();
                                } else {
                                    Instantiate(grenadeBulletPrefab, bulletSpawnPoint.position, arcSpreadGrenade);
                                    LevelControl.IncrementEnemyGrenadesThrownTotal();
                                }
                                break;
                            case WeaponType.Lightning:
                                lightningFireSFX.Play();

                                Quaternion randomArcRotationLightning = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-lightningArc, lightningArc));
                                Quaternion arcSpreadLightning = bulletSpawnPoint.rotation * randomArcRotationLightning;

                                if (isBulletPrefabsPooled) {
                                    Transform enemyBulletPrefabLightning = PoolManager.Pools["Projectiles"].prefabs[lightningBulletPrefab.name];
                                    Transform enemyBulletInstanceLightning = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabLightning, bulletSpawnPoint.position, arcSpreadLightning);
                                } else {
                                    Instantiate(lightningBulletPrefab, bulletSpawnPoint.position, arcSpreadLightning);
                                }
                                break;                        
                            // Weapon types without a case end up here. They spawn nothing but
                            // still reach the wait below.
                            default:
                                Debug.LogError(string.Format("Unexpected weapon type '{0}'.", currentWeaponType));
                                break;
                        }

                        // Extra pellets for the spread weapons, spawned after the centre shot: two
                        // for the shotgun and four for the super shotgun, each along its own spawn
                        // point's rotation.
                        if (currentWeaponType == WeaponType.Shotgun) {
                            if (isBulletPrefabsPooled) {
                                Transform enemyBulletPrefabLeft = PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
                                Transform enemyBulletInstanceLeft = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabLeft, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);

                                Transform enemyBulletPrefabRight = PoolManager.Pools["Projectiles"].prefabs[shotgunBulletPrefab.name];
                                Transform enemyBulletInstanceRight = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabRight, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
                            } else {
                                Instantiate(shotgunBulletPrefab, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
                                Instantiate(shotgunBulletPrefab, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
                            }
                        }

                        if (currentWeaponType == WeaponType.SuperShotgun) {
                            if (isBulletPrefabsPooled) {
                                Transform enemyBulletPrefabLeft = PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
                                Transform enemyBulletInstanceLeft = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabLeft, bulletSpawnPointLeft.position, bulletSpawnPointLeft.rotation);

                                Transform enemyBulletPrefabLeftCenter = PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
                                Transform enemyBulletInstanceLeftCenter = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabLeftCenter, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);

                                Transform enemyBulletPrefabRightCenter = PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
                                Transform enemyBulletInstanceRightCenter = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabRightCenter, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);

                                Transform enemyBulletPrefabRight = PoolManager.Pools["Projectiles"].prefabs[superShotgunBulletPrefab.name];
                                Transform enemyBulletInstanceRight = PoolManager.Pools["Projectiles"].Spawn(enemyBulletPrefabRight, bulletSpawnPointRight.position, bulletSpawnPointRight.rotation);
                            } else {
                                Instantiate(superShotgunBulletPrefab, bulletSpawnPointLeft.position, bulletSpawnPointLeft.rotation);
                                Instantiate(superShotgunBulletPrefab, bulletSpawnPointLeftCenter.position, bulletSpawnPointLeftCenter.rotation);
                                Instantiate(superShotgunBulletPrefab, bulletSpawnPointRightCenter.position, bulletSpawnPointRightCenter.rotation);
                                Instantiate(superShotgunBulletPrefab, bulletSpawnPointRight.position, bulletSpawnPointRight.rotation);
                            }
                        }

                        // Camera shake applies only in the player-weapon mode.
                        if (enemyHasWeaponKickBack) {
                            CameraController.AddScreenShakeOverTime(weaponCameraShake, lengthOfCameraShakeInSeconds);
                        }
                        
                    } else if (bulletsToShoot > 1) {
                        // Each bullet turns the muzzle by multiShotRadius / bulletsToShoot before
                        // spawning, so 90 degrees with 3 bullets gives three shots 30 degrees
                        // apart. The muzzle is not turned back, so the next volley starts where
                        // this one ended.
                        for (int i = 0; i < bulletsToShoot; i++) {
                            muzzle.Rotate(new Vector3(0, 0, multiShotRadius / bulletsToShoot));
                            // Spawns at the enemy's centre and takes only its direction from the
                            // muzzle.
                            Instantiate(bulletPrefab, transform.position, muzzle.rotation);
                            if (useMultiShotDelay) {
                                yield return MultiShotDelayEntry;
                            }

                            if (mainSpriteforMultiShotColorChange != null) {
                                // Alternates red and white per bullet, and the color resets to
                                // white after the volley.
                                mainSpriteforMultiShotColorChange.color = i % 2 == 0 ? Color.red : Color.white;
                            }

                            if (speakSFX.Length > 0) {
                                AudioSource.PlayClipAtPoint(speakSFX[UnityEngine.Random.Range(0, speakSFX.Length)], transform.position);
                            }
                        }

                        if (mainSpriteforMultiShotColorChange != null) {
                            mainSpriteforMultiShotColorChange.color = Color.white;
                        }
                    } else {
                        // Fires along the enemy's own rotation, not the muzzle's.
                        Instantiate(bulletPrefab, transform.position, transform.rotation);
                        if (shootSfx != null) {
                            AudioSource.PlayClipAtPoint(shootSfx, transform.position);
                        }
                    }
                }

                // This wait and the yield at the bottom of the loop both run, so each visible pass
                // ends with the shot delay plus one frame.
                yield return DelayInSecondsBetweenShotsEntry;


            } else { // Stop if player out of LOS
                // While the player is not visible, the enemy is halted and the loop checks again
                // every frame.
                if (_motor != null) {
                    _motor.TargetVelocity = Vector3.zero;
                }
                if (_animator != null) {
                    _animator.SetBool("Moving", false);
                }
                if (_audio != null) {
                    _audio.enabled = false;
                }

                if (legacyCharacter != null) {
                    legacyCharacter.GetComponent<Animation>().CrossFade("Idle");
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Copies the chosen weapon's rate into delayInSecondsBetweenShots. A type without a case
    /// leaves the inspector delay unchanged.
    /// </summary>
    void setFireRate() {
        switch (currentWeaponType) {
            case WeaponType.Gun:
                delayInSecondsBetweenShots = gunFireRate;
                break;
            case WeaponType.MachineGun:
                delayInSecondsBetweenShots = machineGunFireRate;
                break;
            case WeaponType.RocketLauncher:
                delayInSecondsBetweenShots = rocketLauncherFireRate;
                break;
            case WeaponType.Shotgun:
                delayInSecondsBetweenShots = shotgunFireRate;
                break;
            case WeaponType.SuperShotgun:
                delayInSecondsBetweenShots = superShotgunFireRate;
                break;
            case WeaponType.Knife:
                delayInSecondsBetweenShots = knifeFireRate;
                break;
            case WeaponType.Chainsaw:
                delayInSecondsBetweenShots = chainsawFireRate;
                break;
            case WeaponType.Flamethrower:
                delayInSecondsBetweenShots = flamethrowerFireRate;
                break;
            case WeaponType.Grenade:
                delayInSecondsBetweenShots = grenadeFireRate;
                break;
            case WeaponType.Lightning:
                delayInSecondsBetweenShots = lightningFireRate;
                break;
        }
    }

	/// <summary>
	/// Physics-step steering that runs alongside the Start coroutine, which also writes
	/// _motor.TargetVelocity. It acts only when useJPS is set and the enemy has been alarmed or
	/// alwaysUseJPS is on.
	/// </summary>
	void FixedUpdate() {
        if (useJPS) {
            if (thisEnemyHasAlreadyBeenAlarmed || alwaysUseJPS) {
		        if (isNavigatingToPlayer) {
                    FixedUpdate_WhilstNavigatingToPlayer();
		        } else {
                    FixedUpdate_WhilstNotNavigatingToPlayer();
		        }
	        }
	    }
	}

	/// <summary>
	/// Follows _pathToPlayer one waypoint at a time and reads the first entry, so the list must
	/// hold at least one waypoint whenever isNavigatingToPlayer is true.
	/// </summary>
	void FixedUpdate_WhilstNavigatingToPlayer() {

		if (Player.Current == null) {
			return;
		}

		// Check if the enemy has navigated to the current destination.
		Vector3 selfPosition = this.transform.position;
		Vector3 targetPosition = _pathToPlayer[0];
		// A waypoint counts as reached within 3 units, and the next one is taken in the same step.
		// An empty list ends navigation, and the enemy is not steered in that step.
		if (Vector3.Distance(selfPosition, targetPosition) < 3f) {

            // Go to next path position to navigate to.
            _pathToPlayer.RemoveAt(0);
			if (_pathToPlayer.Count == 0) {
                isNavigatingToPlayer = false;
				return;
			}
			targetPosition = _pathToPlayer[0];

		}

		// Navigate towards current path position.
		Vector3 direction = (targetPosition - selfPosition).normalized;
		// Clears spin, then sets the velocity toward the waypoint at navigatingToPlayerSpeed.
		_rigidbody.angularVelocity = Vector3.zero;
		_motor.TargetVelocity = direction * navigatingToPlayerSpeed;

	}

	/// <summary>
	/// Picks a fresh biased random direction every physics step, using the same aggressive,
	/// defensive and wander rules as the shooting loop. It switches to path following once the
	/// player is farther away than maximumRangeFromPlayer.
	/// </summary>
	void FixedUpdate_WhilstNotNavigatingToPlayer() {

		if (Player.Current == null) {
			return;
		}

		Vector3 selfPosition = this.transform.position;
		Vector3 playerPosition = Player.Current.transform.position;

        float maximumSlaveDistance = moveSpeed;

        Vector3 playerRelativePosition = ((Vector3)UnityEngine.Random.insideUnitCircle + transform.up).normalized;
        if (isEnemyAggressive) {
            // As in the shooting loop, this uses the offset from the enemy to the player.
            playerRelativePosition = ((Vector3)UnityEngine.Random.insideUnitCircle - (playerPosition - selfPosition) * -1).normalized;
        } else if (isEnemyDefensive) {
            playerRelativePosition = ((Vector3)UnityEngine.Random.insideUnitCircle - (playerPosition - selfPosition) * 2).normalized;
        } else {
            playerRelativePosition = ((Vector3)UnityEngine.Random.insideUnitCircle + transform.up).normalized;
        }

        _motor.TargetVelocity = playerRelativePosition * moveSpeed;        
        
        if (_animator != null) {
            _animator.SetBool("Moving", true);
        }

		// Check if the enemy is far away from the player, where it decides to find a path to the player.
		if (Vector3.Distance(selfPosition, playerPosition) > maximumRangeFromPlayer) {
            // FindPath fills _pathToPlayer and reports whether it succeeded. On success the first
            // point is dropped before the rest is followed. On failure the enemy keeps wandering
            // and tries again on the next step.
            isNavigatingToPlayer = Pathfinder.FindPath(selfPosition, playerPosition, _pathToPlayer);
			if (isNavigatingToPlayer) {
				_pathToPlayer.RemoveAt(0);
			}
        }
	}

	/// <summary>
	/// Moves onto the player and ends path following. It needs Player.Current to be set.
	/// </summary>
	void TeleportToPlayer() {
		// This method can be called manually, to teleport directly to the player.
		transform.position = Player.Current.transform.position;
        isNavigatingToPlayer = false;
	}

    // Update
    void Update() {
        // Clears spin every frame, as the path-following routine also does.
        _rigidbody.angularVelocity = Vector3.zero;
        secondsSinceLastDamage += Time.deltaTime;

        // Timed drops count up only while the feature is on. The first drop comes once the counter
        // passes secondsItemInSeconds, so just over 5 seconds by default, and each later one
        // follows after the same interval when repeating.
        if (dropItemAfterSomeTime && keepRepeatingTheItemDrop) {
            if (secondsSinceLastItemDrop > secondsItemInSeconds) {
                if (isDropItemPrefabPooled) {
                    Transform itemInstantiate = PoolManager.Pools["Projectiles"].Spawn(dropItemAfterSomeTimePrefab, transform.position - Vector3.forward, Quaternion.identity);
                } else {
                    GameObject itemInstantiate = Instantiate(dropItemAfterSomeTimePrefab, transform.position - Vector3.forward, Quaternion.identity);
                }
                secondsSinceLastItemDrop = 0.0f;

                if (!repeatDropingItem) {
                    keepRepeatingTheItemDrop = false;
                }
            } else {
                secondsSinceLastItemDrop += Time.deltaTime;
            }
        }

        if (showHealthMeter) {
            // Fraction of starting HP used as the meter's X scale, so 1 of 2 HP gives 0.5.
            percentHP = HP * 1.0f / startingHP * 1.0f;
            if (healthMeterGameObject != null) {
                healthMeterGameObject.transform.localScale = new Vector3(percentHP, 1, 1);
            } else {
                // Logged on every frame while the meter is on and no meter object is assigned.
                Debug.Log("Hiding Enemy health meter because it was not assigned.");
            }
        }
    }

    /// <summary>
    /// Every touch target gets the knife trigger.
    /// </summary>
    void PlayTouchDamageAnimation() {
        if (playFireAnimationOnTouch) {
            _animator.SetTrigger("FireKnife");
        }
    }

    void OnCollisionEnter(Collision collisionInfo) {
        // OnCollisionEnter and OnCollisionStay share one cooldown. Only a contact with a damageable
        // tag resets the timer, so touching a wall does not delay the next hit.
        if (secondsSinceLastDamage > damageInterval) {
            // Each target gets the enemy's position, the contact's relative velocity and "Enemy"
            // as the attacker. Armor shards get "Nobody" instead.
            if (collisionInfo.gameObject.CompareTag("Player") && damageInflictedOnTouch > 0) {
                collisionInfo.gameObject.GetComponent<Player>().TakeDamage(this.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Enemy", 0);
                PlayTouchDamageAnimation();
            } else if (collisionInfo.gameObject.CompareTag("Sidekick") && damageInflictedOnTouch > 0) {
                collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(this.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Enemy", 0);
                PlayTouchDamageAnimation();
            } else if (collisionInfo.gameObject.CompareTag("ArmorShard") && damageInflictedOnTouch > 0) {
                collisionInfo.gameObject.GetComponent<ArmorShardDamager>().TakeDamage(this.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
                PlayTouchDamageAnimation();
            } else {
                return;
            }
            secondsSinceLastDamage = 0.0f;
        }
    }

    /// <summary>
    /// Repeats touch damage on a held contact once the shared cooldown has passed.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo) {
        if (secondsSinceLastDamage > damageInterval) {
            if (collisionInfo.gameObject.CompareTag("Player") && damageInflictedOnTouch > 0) {
                collisionInfo.gameObject.GetComponent<Player>().TakeDamage(this.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Enemy", 0);
                PlayTouchDamageAnimation();
            } else if (collisionInfo.gameObject.CompareTag("Sidekick") && damageInflictedOnTouch > 0) {
                collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(this.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Enemy", 0);
                PlayTouchDamageAnimation();
            } else if (collisionInfo.gameObject.CompareTag("ArmorShard") && damageInflictedOnTouch > 0) {
                // An armor shard only logs here, yet it still resets the shared cooldown below.
                Debug.Log("Damage Enemy Touched Sidekick!!!");
            } else {
                return;
            }
            secondsSinceLastDamage = 0.0f;
        }
    }

    void OnCollisionExit(Collision collisionInfo) {

    }

    void OnTriggerEnter(Collider colliderInfo) {
        // An alarm object triggers AlarmMe only once, armed or not. Hits can still call AlarmMe
        // again, which for unarmed enemies doubles speed each time.
        if (colliderInfo.gameObject.CompareTag("Alarm") && !thisEnemyHasAlreadyBeenAlarmed) {
            AlarmMe();
        }
    }
}
