/*
 * Drives an enemy that moves for a random stretch, stops, turns toward the player and optionally
 * fires, then repeats until its hit points reach zero. Start runs this whole cycle as one endless
 * coroutine and checks canSeePlayer on each pass; after its null check, that property returns true
 * whenever a player exists. TakeDamage and Start both write hit points through the HP setter, and
 * the setter calls Die, which spawns the death effect and destroys the object. Update only clears
 * spin each frame.
 */
using UnityEngine;
using System.Collections;

public class Ghost : MonoBehaviour, Damageable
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
    [SerializeField]
    protected float moveSpeedMin = 5.0f;
    [SerializeField]
    protected float moveSpeedMax = 5.0f;
    /// <summary>
    /// How far ahead along the move direction a wall stops movement; wallLayerMask chooses which
    /// layers count as walls.
    /// </summary>
    [SerializeField]
    protected float wallStopDistance = 1.0f;
    [SerializeField]
    protected LayerMask wallLayerMask = 1;
    [SerializeField]
    protected int startingHP = 2;

    /// <summary>
    /// Bounds in seconds for the length of each random move phase.
    /// </summary>
    [SerializeField]
    protected float durationRangeLow = 0.125f;
    [SerializeField]
    protected float durationRangeHigh = 1.0f;
    /// <summary>
    /// Pause after each shot before the loop runs again.
    /// </summary>
    [SerializeField]
    protected float delayInSecondsBetweenShots = 0.5f;
    [SerializeField]
    protected bool shoots = true;

    // public variables for gameplay

    [SerializeField]
    protected bool isEnemyAggressive;
    [SerializeField]
    protected bool isEnemyDefensive;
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
    /// Damage is clamped at zero. Reaching zero through HP calls Die and destroys this object; a hit
    /// after that, in the same frame, does nothing.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0)
    {
        if (HP == 0)
            return;
        // The blood effect is offset one unit along negative z and removed after one second.
        GameObject bloodGO = Instantiate(bloodPrefab, position - Vector3.forward, Quaternion.identity);
        Destroy(bloodGO.gameObject, 1f);
        lastDamageVelocity = velocity;
        // Example: HP 2 and damage 5 give -3, which is clamped to 0, so the HP setter calls Die.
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
            // Any write that lands on 0 calls Die, including Start assigning a startingHP of 0 or
            // less.
            if (_hp == 0)
                Die();
        }
    }

    protected void Die()
    {
        // spawn explosion prefab
        GameObject deathGO = Instantiate(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
        // The effect is timed on its own, so it keeps playing after this object is gone.
        Destroy(deathGO.gameObject, 1f);

        Destroy(gameObject);
    }

    // end base enemy script
   
    // leave this alone and copy paste to others
    protected bool canSeePlayer
    {
        get
        {
            // No player (dead or not yet spawned) means nothing to see, so the ghost idles.
            if (!Player.Current)
                return false;
            Vector3 toPlayer = Player.Current.transform.position - transform.position;
            RaycastHit hitInfo;
            // Whether the ray hits the player, hits something else or hits nothing, the result is
            // true.
            if (Physics.Raycast(transform.position, toPlayer, out hitInfo, toPlayer.magnitude))
            {
                if (hitInfo.collider.gameObject.GetComponent<Player>())
                    return true;
                return true;
            }
            return true;
        }
    }

    protected void FacePlayer()
    {
        if (!Player.Current)
            return;
        Quaternion lookAt = transform.GetLookAt2DRotation(Player.Current.transform.position);
        // The ghost turns at most turnRate times deltaTime degrees per frame; with 90 at 60 fps
        // that is 1.5 degrees.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, lookAt, turnRate * Time.deltaTime);
    }

    IEnumerator Start()
    {
        // all ghosts and ghostalike will vary in moevspeed to avoid colliding when they stay still and dont move when the rest do
        moveSpeed = Random.Range(moveSpeedMin, moveSpeedMax);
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
                    // Subtracting the negated offset adds toPlayer, so the ghost heads toward the
                    // player: toPlayer (4,0) with jitter (0.5,0) gives (4.5,0), normalized to
                    // (1,0).
                    dir = (Vector3)Random.insideUnitCircle - (toPlayer * -1);
                    dir = dir.normalized;
                }
                else if(isEnemyDefensive)
                {
                    // Subtracting twice the offset points away: toPlayer (4,0) with jitter (0.5,0)
                    // gives (-7.5,0), normalized to (-1,0).
                    dir = (Vector3)Random.insideUnitCircle - (toPlayer * 2);
                    dir = dir.normalized;
                }
                else
                {
                    dir = (Vector3)Random.insideUnitCircle + transform.up;
                    dir = dir.normalized;
                }

                float duration = Random.Range(durationRangeLow, durationRangeHigh);
                // The integer overload of Random.Range with equal bounds returns 0, so a
                // stationary ghost skips the move loop and goes straight to aiming.
                if (isEnemyStationary)
                    duration = Random.Range(0, 0);

                for (float f = 0f; f < duration; f += Time.deltaTime)
                {
                    // Checked every frame: a wall within wallStopDistance halts the ghost,
                    // silences its audio and clears the moving flag, but the phase keeps running.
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
                for (float f = 0f; f < 0.25f; f += Time.deltaTime)
                {
                    // Turns for a fixed quarter second, so the shot leaves along the current
                    // facing, which may still lag behind the player.
                    FacePlayer();
                    yield return 0; // wait for this frame to end
                }
                if (shoots)
                   Instantiate(bulletPrefab.gameObject, transform.position, transform.rotation).GetComponent<Bullet>();
                // This wait, plus the yield at the end of the loop, sets the pace between shots.
                yield return new WaitForSeconds(delayInSecondsBetweenShots);
            }
            // idle if no player
            else
            {
                // Given canSeePlayer as written, this branch runs only when no player exists.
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
    }
}
