using System.Collections;
using UnityEngine;

/// <summary>
/// This is the rock enemy.
/// He shoots and takes damage. He moves randomly and tries to be a general nuisance.
/// </summary>
public class Rock : MonoBehaviour, Damageable
{
    [SerializeField]
    protected Bullet bulletPrefab;

    [SerializeField]
    protected GameObject bloodPrefab;

    [SerializeField]
    protected GameObject deathPrefab;

    /// <summary>
    /// The velocity of the last hit we took.
    /// </summary>
    protected Vector3 lastDamageVelocity;
    
    /// <summary>
    /// Very simple damageable implementations.
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody",
        int whatTypeOfBullet = 0)
    {
        // Already dead (destroyed at the end of this frame): a second hit does nothing.
        if (HP == 0)
            return;
        GameObject blood = Instantiate(bloodPrefab, (position - Vector3.forward), Quaternion.identity);
        // This blood will only be there for a second, and be re-instantiated when damaged again.
        Destroy(blood.gameObject, 1f);
        // Save this for when we need to blow up.
        lastDamageVelocity = velocity;
        // Calculate damage.
        int finalHp = HP - damageReceived;
        // Clamp HP.
        if (finalHp < 0)
            finalHp = 0;
        // Set HP.
        HP = finalHp;
    }

    /// <summary>
    /// This is the current client side hp.
    /// </summary>
    protected int _hp;

    /// <summary>
    /// How fast we can turn to face the player.
    /// </summary>
    [SerializeField]
    protected float turnRate = 90f;
    
    /// <summary>
    /// This is the animator that determines our stance and mood.
    /// </summary>
    protected Animator animator;
    
    /// <summary>
    /// This is the speed that our rock moves at.
    /// </summary>
    [SerializeField]
    protected float moveSpeed = 5f;

    /// <summary>
    /// This is how far away from a wall that we will stop at,
    /// to avoid clipping into walls.
    /// </summary>
    [SerializeField]
    protected float wallStopDistance = 1f;

    /// <summary>
    /// What layers exactly do we define as a wall?
    /// </summary>
    [SerializeField]
    protected LayerMask wallLayerMask = 1;

    /// <summary>
    /// This is the amount of HP we start with.
    /// </summary>
    [SerializeField]
    protected int startingHP = 2;
    
    /// <summary>
    /// How much damage do we have?
    /// </summary>
    protected int HP
    {
        // Reads the raw value. Only the setter triggers death.
        get { return _hp; }
        set
        {
            // Clamped to zero or more, and a value of 0 calls Die. TakeDamage ignores hits once
            // HP is 0, so Die runs once.
            _hp = Mathf.Max(0, value);
            if (_hp == 0)
                Die();
        }
    }

    /// <summary>
    /// Die, basically.
    /// </summary>
    protected void Die()
    {
        // The effect spawns one unit toward the camera at our position.
        GameObject deathEffect = Instantiate(deathPrefab, (transform.position - Vector3.forward), Quaternion.identity);
        // This death effect will only be there for a second.
        Destroy(deathEffect.gameObject, 1f);
        // Destroying this object also stops the behaviour coroutine.
        Destroy(gameObject);
    }

    /// <summary>
    /// This is true if we can see the player... AKA no line of sight objects.
    /// </summary>
    protected bool canSeePlayer
    {
        // No player means nothing to see. The first collider on the segment decides visibility.
        get
        {
            if (!Player.Current)
                return false;
            // Figure out our angle of sight to the player.
            Vector3 segment = Player.Current.transform.position - transform.position;
            // Get result of the raycast.
            RaycastHit hit;
            // The ray stops at the player's distance, and no hit counts as a clear view.
            if (Physics.Raycast(transform.position,  segment, out hit, segment.magnitude))
            {
                // If the object we hit was the player, return true.
                if (hit.collider.gameObject.GetComponent<Player>())                
                    return true;
                // Otherwise return false.
                return false;
            }
            // Nothing hit, so we saw him.
            return true;
        }
    }

    /// <summary>
    /// This is the routine t faces the player directly and turns.
    /// </summary>
    protected void FacePlayer()
    {
        if (!Player.Current)
            return;
        // The turn is limited to turnRate degrees per second, for example 1.5 degrees per frame at
        // 90 and 60fps.
        Quaternion rotation = TransformExt.GetLookAt2DRotation(transform, Player.Current.transform.position);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, turnRate * Time.deltaTime);
    }
    
    /// <summary>
    /// Behavioral routine that starts at the start of the level.
    /// </summary>
    private IEnumerator Start()
    {
        // Set initial health.
        HP = startingHP;
        // Get animator for stance.
        animator = GetComponent<Animator>();
        // animator must be fetched before this loop, because the drive steps set its Moving flag.
        while (true)
        {
            // If we can see the player...
            if (canSeePlayer)
            {
                // Get a new direction to meander in.
                // Add our up vector to favor driving forward.
                Vector3 dir = ((Vector3)Random.insideUnitCircle + transform.up).normalized;
                // This is the duration of the drive.
                float duration = Random.Range(0.125f, 1f);
                // The wall check uses the chosen direction, not the facing, since the rock faces
                // the player while it drives.
                for (float f = 0; f < duration; f += Time.deltaTime)
                {
                    // Check our wall distance...
                    if (Physics.Raycast(transform.position, dir, wallStopDistance, wallLayerMask))
                    {
                        // Stop da bus.
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        // Stopping also silences the movement loop sound.
                        animator.SetBool(AnimatorPropertyKeys.Moving, false);
                        GetComponent<AudioSource>().enabled = false;
                    }
                    // Good to drive.    
                    else
                    {
                        // Accelerate us in that direction.
                        GetComponent<Rigidbody>().velocity = dir * moveSpeed;
                        // Moving state, animation and engine sound are kept in step.
                        animator.SetBool(AnimatorPropertyKeys.Moving, true);
                        GetComponent<AudioSource>().enabled = true;
                    }

                    // Face the player always.
                    FacePlayer();
                    // Wait a frame.
                    yield return 0;
                }

                // We've stopped.
                animator.SetBool(AnimatorPropertyKeys.Moving, false);
                // Clearing motion before the pause means the rock fires from a standstill.
                GetComponent<AudioSource>().enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // This is the duration of the wait after driving.
                for (float f = 0; f < .25f; f += Time.deltaTime)
                {
                    // Face the player always.
                    FacePlayer();
                    // Wait a frame.
                    yield return 0;
                }

                // Fire.
                Instantiate(bulletPrefab, transform.position, transform.rotation);
                
                // This is the duration of the wait after firing.
                yield return new WaitForSeconds(.5f);
            }
            // We cannot see the player.
            else
            {
                // We've stopped.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Without line of sight the rock holds still and silent until it sees the player
                // again.
                animator.SetBool(AnimatorPropertyKeys.Moving, false);
                GetComponent<AudioSource>().enabled = false;                
            }
                
            // Wait a frame.    
            yield return 0;
        }
    }
    /// <summary>
    /// We have no angular drag, so be sure to zero angvel every frame.
    /// </summary>
    private void Update()
    {
        // Zero angvel.
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }
}
