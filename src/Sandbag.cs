/*
 * Implements a damageable target with hit points, optional XP rewards, item drops, an alarm and
 * touch damage. TakeDamage spawns effects, lowers HP through the HP property, and credits XP on a
 * kill. The HP setter calls Die whenever the value reaches 0, so death handling runs inside that
 * assignment. Die spawns death and drop items, can scatter child sprites as physics body parts,
 * and destroys the object. Update drives the timed item drop, and the collision handlers share one
 * cooldown counter with Update for touch damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Sandbag : MonoBehaviour, Damageable
{
    #region  Damageable Members

    /// <summary>
    /// Cached from the "difficulty" PlayerPrefs key when an XP-earning kill happens.
    /// </summary>
    int currentDifficulty;

    /// <summary>
    /// When false, no XP is credited and XpAmountOnDeath stays 0, so the XP number prefab never
    /// appears either.
    /// </summary>
    [Header("-------------------- XP", order = 1)]
    [SerializeField][Space(0f, order = 0)]
    [Space(5f, order = 2)]
    protected bool EarnXpOnDeath = false;
    /// <summary>
    /// XP per difficulty: stored difficulty 1 uses Easy, 3 Hard, 4 Impossible, and any other value,
    /// including 2 and an unset key that reads as 0, uses Medium.
    /// </summary>
    [SerializeField] protected int XpPlayerEasy;
    [SerializeField] protected int XpPlayerMedium;
    [SerializeField] protected int XpPlayerHard;
    [SerializeField] protected int XpPlayerImpossible;

    /// <summary>
    /// Used the same way as the player values, but only when whoDidTheDamage is exactly "Sidekick".
    /// </summary>
    [SerializeField] protected int XpSidekickEasy;
    [SerializeField] protected int XpSidekickMedium;
    [SerializeField] protected int XpSidekickHard;
    [SerializeField] protected int XpSidekickImpossible;

    /// <summary>
    /// Checked only after a credited kill; the number is always spawned from the "Projectiles"
    /// pool, never instantiated.
    /// </summary>
    [SerializeField] protected bool ShowXpNumberPrefabOnDeath = false;
    [SerializeField] protected GameObject xpNumberPrefab;

    private int XpAmountOnRescue;
    /// <summary>
    /// Holds the XP granted by the killing hit so the spawned XP number can display it.
    /// </summary>
    private int XpAmountOnDeath;

    /// <summary>
    /// Pooled blood comes from the "Projectiles" pool and is left to that pool; non-pooled blood is
    /// destroyed after 1 second.
    /// </summary>
    [SerializeField] protected bool isBloodPrefabPooled = false;
    [SerializeField] protected GameObject bloodPrefab;
    [SerializeField] protected bool isDeathPrefabPooled = false;
    [SerializeField] protected GameObject deathPrefab;

    /// <summary>
    /// Assigned to HP in Start; a value of 0 or less is clamped to 0 and makes the object die on
    /// its first frame.
    /// </summary>
    [SerializeField]
    protected int startingHP = 2;

    /// <summary>
    /// Blocks HP loss, XP and the red flash, but not the blood or the alarm.
    /// </summary>
    [SerializeField] protected bool isIndestructible = false;

    #endregion



    [Header("-------------------- MISC", order = 1)]
    [SerializeField][Space(0f, order = 0)]
    [Space(5f, order = 2)]
    protected float wallStopDistance = 1f;
    [SerializeField] protected LayerMask wallLayerMask = 1;

    [Header("-------------------- AI", order = 1)]
    [SerializeField][Space(0f, order = 0)]
    [Space(5f, order = 2)]
    protected bool seeThroughObjects = false;
    
    /// <summary>
    /// Seconds the sprites stay red after a hit before defaultSpriteColor is restored.
    /// </summary>
    [SerializeField] protected float timeObjectTurnsRedOnTakeDamage = 0.05f;

    //death prefabs
    [SerializeField] protected bool leaveDeadBodyBehind = false;
    /// <summary>
    /// Adds DestroyBodyPartsAfterSomeRandomTimeOut to each detached body part when the body is left
    /// behind.
    /// </summary>
    [SerializeField] protected bool bodyPartsDisappearAfterSomeTime = false;
    /// <summary>
    /// Lifetime of a non-pooled death prefab; pooled death prefabs are not timed here.
    /// </summary>
    [SerializeField] protected float timeTillDestroyDeathPrefab = 1f;
    [SerializeField] protected float radiusOfTheDeadBodyPartsCollider = 0.1f;
    /// <summary>
    /// When true, detached body parts are set to white instead of red on death.
    /// </summary>
    [SerializeField] protected bool dontMakeExplodedPartsRed = false;
    /// <summary>
    /// Linear drag for each body part's Rigidbody, which slows the scattered parts; angular drag is
    /// fixed at 1.
    /// </summary>
    [SerializeField] protected float dragOnBodyParts = 1f;


    /// <summary>
    /// Color restored after the hit flash; it is not applied when the object is created.
    /// </summary>
    [SerializeField] protected Color defaultSpriteColor = new Color32(255, 255, 255, 255);

    /// ENEMY CAN DAMAGE PLAYER
    [SerializeField] protected int damageInflictedOnTouch = 1;
    /// <summary>
    /// Minimum seconds between touch-damage hits, shared by OnCollisionEnter and OnCollisionStay.
    /// </summary>
    public float damageInterval = 2f;
    /// <summary>
    /// Starts at 0, so no touch damage is dealt until the object has existed longer than
    /// damageInterval.
    /// </summary>
    float secondsSinceLastDamage;

#region drop items after some time
    /// <summary>
    /// Enables the timer in Update that spawns dropItemAfterSomeTimePrefab.
    /// </summary>
    [Header("-------------------- DROP ITEMS AFTER SOME TIME", order = 1)]
    [SerializeField][Space(10f, order = 0)]
    [Space(10f, order = 2)]
    protected bool dropItemAfterSomeTime = false;
    /// <summary>
    /// When false, only one timed drop happens over the object's lifetime.
    /// </summary>
    [SerializeField] protected bool repeatDropingItem = false;
    [SerializeField] protected bool isDropItemPrefabPooled = false;
    [SerializeField] protected GameObject dropItemAfterSomeTimePrefab;
    /// <summary>
    /// Seconds the timer must exceed before each timed drop.
    /// </summary>
    [SerializeField] protected float secondsItemInSeconds = 5f;
    /// <summary>
    /// Counts up only between timed drops and is reset to 0 after each one.
    /// </summary>
    float secondsSinceLastItemDrop;
    /// <summary>
    /// Cleared after the first timed drop when repeating is off, which stops the timer for good.
    /// </summary>
    bool keepRepeatingTheItemDrop = true;
    #endregion
#region drop item on death
    [SerializeField][Space(10f, order = 0)]
    [Header("-------------------- DROP ITEM ON DEATH", order = 1)]
    [Space(10f, order = 2)]
    protected bool dropItemOnDeath = false;
    [SerializeField] protected bool isDropItemDeathPrefabPooled = false;
    [SerializeField] protected GameObject dropItemOnDeathPrefab;
    /// <summary>
    /// Percent chance from 0 to 100; it is compared with a roll of 1 to 100, so 0 never drops and
    /// 100 always drops.
    /// </summary>
    [SerializeField] protected int chanceToDropItemOnDeath = 25;
#endregion
#region drop random item from list on death
    [Space(10f, order = 2)]
    [Header("-------------------- DROP RANDOM ITEM FROM LIST ON DEATH", order = 1)]
    [SerializeField]
    [Space(10f, order = 0)]
    protected bool dropRandomItemOnDeath = false;
    [SerializeField] protected bool isRandomDropItemsDeathPrefabPooled = false;
    [SerializeField] protected GameObject[] dropRandomItemsOnDeathPrefab;
    /// <summary>
    /// Same percent rule as the single item; when both drop options are on, only this random list
    /// is used.
    /// </summary>
    [SerializeField] protected int chanceToDropRandomItemOnDeath = 25;
#endregion

    /// <summary>
    /// Set on any hit while soundAlarmWhenHit is on; it is never cleared in this class.
    /// </summary>
    [HideInInspector]
    public bool thisSandbagHasAlreadyBeenAlarmed = false;

    #region sound alarm
    [Space(10f, order = 0)]
    [Header("-------------------- SOUND ALARM", order = 1)]
    [Space(10f, order = 2)]
    [SerializeField] protected bool soundAlarmWhenHit = false;
    [SerializeField] protected bool isSoundAlarmPrefabPooled = false;
    [SerializeField] protected GameObject soundAlarmPrefab;
   

    #endregion

    /// <summary>
    /// Overwritten by every hit; Die scales it by 10 to push detached body parts.
    /// </summary>
    protected Vector3 lastDamageVelocity;
    /// <summary>
    /// Backing field; write through HP so that clamping and death apply.
    /// </summary>
    protected int _hp;
    protected Animator animator;
    
    /// <summary>
    /// Applies one hit: spawns blood, optionally raises the alarm, stores the velocity for the body
    /// parts, then lowers HP unless indestructible or already at 0 (a second hit in the frame it
    /// dies, before the destroy takes effect). Blood and alarm appear even on indestructible
    /// targets.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0)
    {
        // visual
        if (isBloodPrefabPooled)
        {
            // Subtracting Vector3.forward moves the effect one unit toward -Z, which places it in
            // front of the sandbag for a camera looking along +Z.
            Transform prefab = PoolManager.Pools["Projectiles"].Spawn(bloodPrefab, position - Vector3.forward, Quaternion.identity);
        }
        else
        {
            var bloodPoints = Instantiate(bloodPrefab, position - Vector3.forward, Quaternion.identity);
            Destroy(bloodPoints.gameObject, 1f);
        }

        if (soundAlarmWhenHit)
        {
            if (isSoundAlarmPrefabPooled)
            {
                Transform prefab = PoolManager.Pools["Projectiles"].Spawn(soundAlarmPrefab, transform.position, Quaternion.identity);
            }
            else
            {
                var alarmSoundPrefab = Instantiate(soundAlarmPrefab, transform.position, Quaternion.identity);
                Destroy(alarmSoundPrefab.gameObject, 1f);
            }
            
            thisSandbagHasAlreadyBeenAlarmed = true;
        }
        // save velocity so that we can replicate it when we turn into a "broken" sprite/pile of body parts
        lastDamageVelocity = velocity;

        // The HP > 0 check keeps a hit that lands after death in the same frame from running Die a
        // second time or crediting XP again.
        if (!isIndestructible && HP > 0)
        {
            // update HP
            int hp = HP - damageReceived;
            // Example: HP 1, damage 3 gives -2, which is stored as 0.
            if (hp < 0)
            {
                // Assigning 0 runs Die right here; Destroy only takes effect at the end of the
                // frame, so the XP and flash code below still runs.
                HP = 0;
            }
            else
            {
                HP = hp;
            }

        // Any name other than "Player" or "Sidekick" kills without XP.
        if (HP <= 0 && EarnXpOnDeath)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, which falls through to the Medium
            // branch.
            currentDifficulty = PlayerPrefs.GetInt("difficulty");
            if(whoDidTheDamage == "Player")
            {
           
                    if (currentDifficulty == 4)
                    {
                        LevelControl.IncrementXPTotal(XpPlayerImpossible);
                        XpAmountOnDeath = XpPlayerImpossible;
                    }
                    else if (currentDifficulty == 3)
                    {
                        LevelControl.IncrementXPTotal(XpPlayerHard);
                        XpAmountOnDeath = XpPlayerHard;
                    }

                    else if (currentDifficulty == 1)
                    {
                        LevelControl.IncrementXPTotal(XpPlayerEasy);
                        XpAmountOnDeath = XpPlayerEasy;
                    }
                    else
                    {
                        LevelControl.IncrementXPTotal(XpPlayerMedium);
                        XpAmountOnDeath = XpPlayerMedium;
                    }
            }
            else if (whoDidTheDamage == "Sidekick")
            {

                    if (currentDifficulty == 4)
                    {
                        LevelControl.IncrementXPTotal(XpSidekickImpossible);
                        XpAmountOnDeath = XpSidekickImpossible;
                    }
                    else if (currentDifficulty == 3)
                    {
                        LevelControl.IncrementXPTotal(XpSidekickHard);
                        XpAmountOnDeath = XpSidekickHard;
                    }

                    else if (currentDifficulty == 1)
                    {
                        LevelControl.IncrementXPTotal(XpSidekickEasy);
                        XpAmountOnDeath = XpSidekickEasy;
                    }
                    else
                    {
                        LevelControl.IncrementXPTotal(XpSidekickMedium);
                        XpAmountOnDeath = XpSidekickMedium;
                    }
            }
        }
        // XpAmountOnDeath is only set by a credited kill, and further hits are blocked once HP is
        // 0, so on this object the number shows at most on the killing hit.
        if(xpNumberPrefab != null)
        {
            if(XpAmountOnDeath > 0)
            {
                if (ShowXpNumberPrefabOnDeath)
                {
                    var xpNumber = PoolManager.Pools["Projectiles"].Spawn(xpNumberPrefab, transform.position, Quaternion.identity);
                    xpNumber.gameObject.GetComponent<XpNumber>().UpdateGetXP(XpAmountOnDeath);
                }
            }
        }

            // Started after a kill as well; the object's destruction at the end of the frame ends
            // the coroutine.
            StartCoroutine(changeColorOnTakeDamage());
        }
    }

    /// <summary>
    /// Flashes every child sprite red for timeObjectTurnsRedOnTakeDamage seconds, skipping parts
    /// tagged DestroyThisBodyPartOnDeath.
    /// </summary>
    IEnumerator changeColorOnTakeDamage()
    {
        // GetComponentsInChildren includes this object's own SpriteRenderer as well as its
        // children's.
        foreach (var sr in GetComponentsInChildren<SpriteRenderer>())
        {
            if (!sr.gameObject.CompareTag("DestroyThisBodyPartOnDeath"))
            {
                if (!dontMakeExplodedPartsRed)
                {
                    sr.color = Color.red;
                }
                else
                {
                    sr.color = Color.red;
                }

            }
        }

        yield return new WaitForSeconds(timeObjectTurnsRedOnTakeDamage);

        // Children are looked up again, so sprites added or removed during the wait are handled
        // correctly.
        foreach (var sr in GetComponentsInChildren<SpriteRenderer>())
        {
            if (!sr.gameObject.CompareTag("DestroyThisBodyPartOnDeath"))
            {
                sr.color = defaultSpriteColor;
            }
        }
    }

    /// <summary>
    /// The only path to death through damage: every assignment clamps the value at 0, and any
    /// assignment that results in 0 calls Die.
    /// </summary>
    protected int HP
    {
        get
        {
            return _hp;
        }
        set
        {
            _hp = Mathf.Max(0, value);
            if (_hp == 0)
            {
                Die();
            }
        }
    }


    /// <summary>
    /// Public, so callers can also kill the object directly without changing HP; every call ends by
    /// destroying the GameObject.
    /// </summary>
    public void Die()
    {
        // visual
        if(isDeathPrefabPooled)
        {
            Transform prefab = PoolManager.Pools["Projectiles"].Spawn(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
        }
        else
        {
            var deathPoints = Instantiate(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
            Destroy(deathPoints.gameObject, timeTillDestroyDeathPrefab);
        }
        // At most one drop happens: the random list is rolled if enabled, otherwise the single
        // item.
        if (dropItemOnDeath || dropRandomItemOnDeath)
        {
            if (dropRandomItemOnDeath)
            {
                // Random.Range with ints excludes the upper bound, so the roll is 1 to 100. With a
                // chance of 25, rolls 1 to 25 drop the item, which is 25 out of 100 outcomes.
                int chanceToDropItemRandomly = UnityEngine.Random.Range(1, 101);
                if (chanceToDropRandomItemOnDeath >= chanceToDropItemRandomly)
                {
                    if(isRandomDropItemsDeathPrefabPooled)
                    {
                        // The index runs from 0 to Length-1, so each list entry is equally likely;
                        // the array must not be empty.
                        Transform prefab = PoolManager.Pools["Projectiles"].Spawn(dropRandomItemsOnDeathPrefab[UnityEngine.Random.Range(0, dropRandomItemsOnDeathPrefab.Length)], transform.position - Vector3.forward, Quaternion.identity);
                    }
                    else
                    {
                        var randomItemOnDeathPrefab = Instantiate(dropRandomItemsOnDeathPrefab[UnityEngine.Random.Range(0, dropRandomItemsOnDeathPrefab.Length)], transform.position - Vector3.forward, Quaternion.identity);
                    }
                    
                    secondsSinceLastItemDrop = 0f;
                }
            }
            else if (dropItemOnDeath)
            {
                int chanceToDropItemRandomly = UnityEngine.Random.Range(1, 101);
                if (chanceToDropItemOnDeath >= chanceToDropItemRandomly)
                {
                    if(isDropItemDeathPrefabPooled)
                    {
                        Transform prefab = PoolManager.Pools["Projectiles"].Spawn(dropItemOnDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
                    }
                    else
                    {
                        var itemOnDeathPrefab = Instantiate(dropItemOnDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
                    }
                    
                    secondsSinceLastItemDrop = 0f;
                }
            }
        }

        // Turns each remaining child sprite into a free physics object before this GameObject is
        // destroyed.
        if (leaveDeadBodyBehind)
        {
            foreach (var sr in GetComponentsInChildren<SpriteRenderer>())
            {
                // Shadows and parts tagged DestroyThisBodyPartOnDeath stay attached and are
                // destroyed with the parent.
                if (sr.GetComponent<Shadow>() || sr.gameObject.CompareTag("DestroyThisBodyPartOnDeath"))
                {
                    continue;
                }
                // Unparenting keeps the part alive when Destroy(gameObject) removes the parent.
                sr.transform.parent = null;
                SphereCollider col = (SphereCollider)sr.gameObject.AddComponent(typeof(SphereCollider));
                col.radius = radiusOfTheDeadBodyPartsCollider;
                Rigidbody rb = (Rigidbody)sr.gameObject.AddComponent(typeof(Rigidbody));
                rb.gameObject.layer = LayerMask.NameToLayer("Brass");
                rb.angularDrag = 1f;
                rb.drag = dragOnBodyParts;
                // Freezing X and Y rotation lets the parts spin only around Z.
                rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                // The random term has a length of 10 in any direction. Example: a hit velocity of
                // (3,0,0) adds (30,0,0), so parts fly mostly along the hit with some scatter.
                rb.AddForce(UnityEngine.Random.onUnitSphere * -10f + lastDamageVelocity * 10f);

                if (!dontMakeExplodedPartsRed)
                {
                    sr.color = Color.red;
                }
                else
                {
                    sr.color = Color.white;
                }
                
                if (bodyPartsDisappearAfterSomeTime)
                {
                    sr.gameObject.AddComponent<DestroyBodyPartsAfterSomeRandomTimeOut>();
                }
            }
        }
        // Deferred by Unity until the end of the frame.
        Destroy(gameObject);
    }

    /// <summary>
    /// Raycasts from this object toward Player.Current, limited to the distance between them. If
    /// nothing is hit, the player counts as visible. If something is hit, the player is visible
    /// only when that collider carries Player or seeThroughObjects is set.
    /// </summary>
    protected bool canSeePlayer
    {
        get
        {
            // fire a ray to the player and see if we can see them directly
            Vector3 vectorToTarget = Player.Current.transform.position - transform.position;
            RaycastHit hit;
            // The ray stops at the first collider on the default raycast layers.
            if (Physics.Raycast(transform.position, vectorToTarget, out hit, vectorToTarget.magnitude))
            {
                if (hit.collider.gameObject.GetComponent<Player>() || seeThroughObjects)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Goes through the HP setter, so a startingHP of 0 or less calls Die immediately.
        HP = startingHP;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Clears spin every frame and requires a Rigidbody on the same object.
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        secondsSinceLastDamage += Time.deltaTime;

        if (dropItemAfterSomeTime)
        {
            if (keepRepeatingTheItemDrop)
            {
                // Example: with 5 seconds, a drop happens on the first frame where the counter
                // passes 5; that frame adds no time, and the count restarts from 0.
                if (secondsSinceLastItemDrop > secondsItemInSeconds)
                {
                    if(isDropItemPrefabPooled)
                    {
                        Transform prefab = PoolManager.Pools["Projectiles"].Spawn(dropItemAfterSomeTimePrefab, transform.position - Vector3.forward, Quaternion.identity);
                    }
                    else
                    {
                        var itemOnTimerPrefab = Instantiate(dropItemAfterSomeTimePrefab, transform.position - Vector3.forward, Quaternion.identity);
                    }
                   
                    secondsSinceLastItemDrop = 0f;
                    if (!repeatDropingItem)
                    {
                        keepRepeatingTheItemDrop = false;
                    }
                }
                else
                {
                    secondsSinceLastItemDrop += Time.deltaTime;
                }
            }
        }
    }


    /// <summary>
    /// Deals touch damage to a Player, Sidekick or ArmorShard tag once the shared cooldown has
    /// passed; any other tag leaves the cooldown running.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (secondsSinceLastDamage > damageInterval)
        {
            if (collisionInfo.gameObject.CompareTag("Player") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Player!!!");
                collisionInfo.gameObject.GetComponent<Player>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);

            }
            else if (collisionInfo.gameObject.CompareTag("Sidekick") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Sidekick!!!");
                collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);

            }
            else if (collisionInfo.gameObject.CompareTag("ArmorShard") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Sidekick!!!");
                collisionInfo.gameObject.GetComponent<ArmorShardDamager>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else
            {
                return;
            }
            // Reset only after a touch that dealt damage, so touching anything else does not
            // delay the next touch damage.
            secondsSinceLastDamage = 0f;
        }
    }

    /// <summary>
    /// Repeats the Enter logic for each frame of contact, so an object that stays in contact takes
    /// damage about every damageInterval seconds. With the default of 2, that is one hit every 2
    /// seconds, because both handlers reset the same counter.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (secondsSinceLastDamage > damageInterval)
        {
            if (collisionInfo.gameObject.CompareTag("Player") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Player!!!");
                collisionInfo.gameObject.GetComponent<Player>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else if (collisionInfo.gameObject.CompareTag("Sidekick") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Sidekick!!!");
                collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else if (collisionInfo.gameObject.CompareTag("ArmorShard") && damageInflictedOnTouch > 0)
            {
                print("Damage Enemy Touched Sidekick!!!");
                collisionInfo.gameObject.GetComponent<ArmorShardDamager>().TakeDamage(base.transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else
            {
                return;
            }
            // Reached only after damage was dealt; unrelated contacts return before this line.
            secondsSinceLastDamage = 0f;
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
    }
}
