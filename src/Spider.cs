/*
 * Drives an enemy that deals damage on contact, moves, aims and shoots only while it has line of
 * sight, and breaks apart when it dies. Start loops forever: when canSeePlayer's raycast reaches
 * the player unblocked, it runs a random move phase, a turning phase and an optional shot, and
 * otherwise it stands still. Update advances a contact timer that OnCollisionStay reads and
 * resets. TakeDamage records the velocity of each hit, and Die uses the last one to scatter the
 * detached sprites.
 */
using UnityEngine;
using System.Collections;

public class Spider : MonoBehaviour, Damageable
{
    [SerializeField]
    protected Bullet bulletPrefab;
    [SerializeField]
    protected GameObject bloodPrefab;
    [SerializeField]
    protected GameObject deathPrefab;
    [SerializeField]
    protected float turnRate = 90;
    [SerializeField]
    protected float moveSpeed = 5.0f;
    /// <summary>
    /// Seconds spent turning toward the player after movement stops and before the shot.
    /// </summary>
    [SerializeField]
    protected float timeToWaitBeforeFacingPlayer = 0.25f;
    [SerializeField]
    protected float wallStopDistance = 1.0f;
    [SerializeField]
    protected LayerMask wallLayerMask = 1;
    [SerializeField]
    protected int startingHP = 2;
    /// <summary>
    /// A value of 0 or less turns contact damage off entirely.
    /// </summary>
    [SerializeField]
    protected int damageInflictedOnTouch = 1;
    /// <summary>
    /// Seconds that must be strictly exceeded between contact hits.
    /// </summary>
    public float damageInterval = 2.0f;
    [SerializeField]
    protected float durationRangeLow = 0.125f;
    [SerializeField]
    protected float durationRangeHigh = 1.0f;
    [SerializeField]
    protected float delayInSecondsBetweenShots = 0.5f;
    [SerializeField]
    protected bool shoots = true;

    // public variables for gameplay

    [SerializeField]
    protected bool isEnemyAggressive;
    [SerializeField]
    protected bool isEnemyDefensive;
    /// <summary>
    /// Grows every frame in Update and is reset only after a contact hit lands.
    /// </summary>
    private float secondsSinceLastDamage = 0f;
    [SerializeField]
    protected bool isEnemyStationary;
   
    // script private options
    protected Vector3 lastDamageVelocity;
    /// <summary>
    /// Backing store for HP; write through HP so the clamp and the death check both run.
    /// </summary>
    protected int _hp;
    protected Animator animator;

    /// <summary>
    /// Damage is clamped at zero, and the HP setter calls Die from inside this call once HP reaches
    /// zero. A hit after that, in the same frame, does nothing.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0)
    {
        if (HP == 0)
            return;
        GameObject bloodGO = Instantiate(bloodPrefab, position - Vector3.forward, Quaternion.identity);
        Destroy(bloodGO.gameObject, 1f);
        // Kept for Die, which pushes the debris along this velocity.
        lastDamageVelocity = velocity;
        // Example: HP 2 and a hit of 1 leave 1; a second hit of 1 reaches 0, and the setter then
        // calls Die.
        int newHP = HP - damageReceived;
        if (newHP < 0)
            newHP = 0;
        HP = newHP;
    }

    protected int HP
    {
        get { return _hp; }
        set
        {
            _hp = Mathf.Max(0, value);
            // Start assigning a startingHP of 0 or less kills the spider at once.
            if (_hp == 0)
                Die();
        }
    }

    protected void Die()
    {
        // spawn explosion prefab
        GameObject deathGO = Instantiate(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
        Destroy(deathGO.gameObject, 1f);
        // break up body
        foreach (SpriteRenderer rSprite in GetComponentsInChildren<SpriteRenderer>())
        {
            // filter shadows
            Shadow shadow = rSprite.GetComponent<Shadow>();
            // Shadow sprites stay attached, so they are destroyed along with the body.
            if (shadow) continue;
            // detach
            rSprite.transform.parent = null;
            // The renderer array is gathered before the loop, so unparenting pieces here does not
            // disturb it, and the detached pieces survive the Destroy below.
            SphereCollider sCol = rSprite.gameObject.AddComponent(typeof(SphereCollider)) as SphereCollider;
            Rigidbody body = rSprite.gameObject.AddComponent(typeof(Rigidbody)) as Rigidbody;
            // NameToLayer returns -1 when no layer has this name.
            body.gameObject.layer = LayerMask.NameToLayer("Brass");
            body.angularDrag = 1.0f;
			// Rotation stays free only about z, so pieces spin flat; the force below adds a random
			// push of length 50 to ten times the last hit velocity, so a hit velocity of (2,0,0)
			// contributes (20,0,0).
			body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            // explosion effect upon enemy death
            body.AddForce(Random.onUnitSphere * 50f + lastDamageVelocity * 10f);
            rSprite.color = Color.red;
        }
        // The root is destroyed last, which leaves the detached pieces in the scene.
        Destroy(gameObject);
    }

    // end base enemy script
   
    protected bool canSeePlayer
    {
        get
        {
            // No player (dead or not yet spawned) means nothing to see, so the spider idles.
            if (!Player.Current)
                return false;
            Vector3 toPlayer = Player.Current.transform.position - transform.position;
            RaycastHit hitInfo;
            // The ray runs from the spider toward the player, limited to the distance between
            // them: hitting the player or nothing counts as seen, and any other collider blocks
            // sight.
            if (Physics.Raycast(transform.position, toPlayer, out hitInfo, toPlayer.magnitude))
            {
                if (hitInfo.collider.gameObject.GetComponent<Player>())
                    return true;
                return false;
            }
            return true;
        }
    }

    protected void FacePlayer()
    {
        if (!Player.Current)
            return;
        Quaternion lookAt = transform.GetLookAt2DRotation(Player.Current.transform.position);
        // Rotation per frame is capped at turnRate times deltaTime degrees.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, lookAt, turnRate * Time.deltaTime);
    }

    IEnumerator Start()
    {
        HP = startingHP;
        animator = GetComponent<Animator>();
        while (true)
        {
            if (canSeePlayer)
            {
                // stage 1 : chase the player
                Vector3 toPlayer = Player.Current.transform.position - transform.position;
                // Default heading is local up plus jitter from the unit circle; every branch below
                // replaces it.
                Vector3 dir = (Vector3)Random.insideUnitCircle + transform.up;
                dir = dir.normalized;

                if (isEnemyAggressive)
                {
                    // Subtracting the negated offset adds toPlayer, so the heading is toward the
                    // player: toPlayer (4,0) with jitter (0.5,0) gives (4.5,0), which normalizes
                    // to (1,0).
                    dir = (Vector3)Random.insideUnitCircle - (toPlayer * -1);
                    dir = dir.normalized;
                }
                else if(isEnemyDefensive)
                {
                    // Subtracting twice the offset heads away: toPlayer (4,0) with jitter (0,0.5)
                    // gives (-8,0.5), which points almost straight away from the player.
                    dir = (Vector3)Random.insideUnitCircle - (toPlayer * 2);
                    dir = dir.normalized;
                }
                else
                {
                    dir = (Vector3)Random.insideUnitCircle + transform.up;
                    dir = dir.normalized;
                }

                float duration = Random.Range(durationRangeLow, durationRangeHigh);
                // The integer Random.Range(0, 0) returns 0, so a stationary spider skips the move
                // loop.
                if (isEnemyStationary)
                    duration = Random.Range(0, 0);

                for (float f = 0f; f < duration; f += Time.deltaTime)
                {
                    // Checked every frame: a wall within wallStopDistance stops movement, audio
                    // and the moving flag, but the phase timer keeps running.
                    if (Physics.Raycast(transform.position, dir, wallStopDistance, wallLayerMask)){
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        animator.SetBool(AnimatorPropertyKeys.Moving, false);
                        GetComponent<AudioSource>().enabled = false;
                    }
                    else{
                        GetComponent<Rigidbody>().velocity = dir * moveSpeed;
                        animator.SetBool(AnimatorPropertyKeys.Moving, true);
                        GetComponent<AudioSource>().enabled = true;
                    }
                    FacePlayer();
                    yield return 0;
                }

                // Movement state is cleared here even when the move loop ran no frames.
                animator.SetBool(AnimatorPropertyKeys.Moving, false);
                GetComponent<AudioSource>().enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                // stage 2: lock in and shoot player
                for (float f = 0f; f < timeToWaitBeforeFacingPlayer; f += Time.deltaTime)
                {
                    // The shot below uses whatever facing this turning reached.
                    FacePlayer();
                    yield return 0;
                }
                if (shoots)
                   Instantiate(bulletPrefab.gameObject, transform.position, transform.rotation).GetComponent<Bullet>();
                // This wait, plus the yield at the end of the loop, sets the pace between shots.
                yield return new WaitForSeconds(delayInSecondsBetweenShots);
            }
            // idle if no player
            else
            {
                // Runs when no player exists or when another collider blocks the ray.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                animator.SetBool(AnimatorPropertyKeys.Moving, false);
                GetComponent<AudioSource>().enabled = false;
            }
            // Yields once per pass, so the idle branch never repeats within a single frame.
            yield return 0;
        }
    }

    void Update()
    {
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero; // Fixes ungov motor
        // Keeps counting between contacts, so a spider that has been apart from the player for a
        // while hits on its first touch.
        secondsSinceLastDamage += Time.deltaTime;
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        // The timer starts at zero, so contact damage begins only after damageInterval seconds.
        // Player and sidekick share one cooldown; other contacts leave it running.
        if (secondsSinceLastDamage > damageInterval)
        {
            // Requires a Player component on the tagged object; the hit is placed at the spider's
            // position and uses the contact's relative velocity.
            if (collisionInfo.gameObject.CompareTag("Player") && damageInflictedOnTouch > 0)
            {
                Debug.Log("Damage Enemy Touched Player!!!");
                collisionInfo.gameObject.GetComponent<Player>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else if (collisionInfo.gameObject.CompareTag("Sidekick") && damageInflictedOnTouch > 0)
            {
                Debug.Log("Damage Enemy Touched Sidekick!!!");
                collisionInfo.gameObject.GetComponent<Sidekick>().TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflictedOnTouch, "Nobody", 0);
            }
            else
                return;
            // Reached only after a player or sidekick hit; with damageInterval 2, a spider held
            // against the player hits on the first physics step past 2 seconds and then roughly
            // every 2 seconds.
            secondsSinceLastDamage = 0;
        }
    }
  
    void OnCollisionExit(Collision collisionInfo)
    {
    }
}
