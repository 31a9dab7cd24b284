using System.Collections;
using UnityEngine;

/// <summary>
/// This is an omnipresent probe making autonomous choices based on map layout
/// and player position.
/// </summary>
public class Probe : MonoBehaviour, Damageable
{
    /// <summary>
    /// This is the bullet prefab that we fire.
    /// </summary>
    [SerializeField]
    protected Bullet bulletPrefab;
    
    /// <summary>
    /// This is when we get shot and have blood, but don't die yet.
    /// </summary>
    [SerializeField]
    protected GameObject bloodPrefab;
    
    /// <summary>
    /// This is the death prefab, so we can explode, alonf with our corpse.
    /// </summary>
    [SerializeField]
    protected GameObject deathPrefab;
    
    /// <summary>
    /// This is the shooting sfx for the probes.
    /// </summary>
    [SerializeField]
    protected AudioClip shootSfx;
    
    /// <summary>
    /// this is where we draw our laser sight when we are tracking.
    /// </summary>
    [SerializeField]
    protected LineRenderer laserSight;
    
    /// <summary>
    /// This is the speed that our probe moves at.
    /// </summary>
    [SerializeField]
    protected float moveForce = 5f;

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
    /// This is the eye part that we will position.
    /// </summary>
    [SerializeField]
    protected Transform eye;

    /// <summary>
    /// The velocity of the last hit we took.
    /// </summary>
    protected Vector3 lastDamageVelocity;
    
    /// <summary>
    /// This is the current client side hp.
    /// </summary>
    protected int _hp;
    
    /// <summary>
    /// This is the animator that determines our stance and mood.
    /// </summary>
    [SerializeField]
    protected Animator animator;

    /// <summary>
    /// These are the blink clips that we blink to.
    /// </summary>
    [SerializeField]
    protected AudioClip[] clips;

    /// <summary>
    /// This is the amount of HP we start with.
    /// </summary>
    [SerializeField]
    protected int startingHP = 2;
    
    /// <summary>
    /// This is the Damage function that all damageables needs to implement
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
        // Knockback :D
        GetComponent<Rigidbody>().AddForce(velocity*10f);
        // Calculate damage.
        int finalHp = HP - damageReceived;
        // Clamp HP.
        if (finalHp < 0)
            finalHp = 0;
        // Set HP.
        HP = finalHp;
    }

    /// <summary>
    /// How much damage do we have?
    /// </summary>
    protected int HP
    {
        // Reads the raw value. Only the setter triggers death.
        get { return _hp; }
        set
        {
            // Clamped to zero or more. Any write of 0 calls Die; TakeDamage writes no second one.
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
        // The effect spawns one unit toward the camera.
        GameObject deathEffect = Instantiate(deathPrefab, (transform.position - Vector3.forward), Quaternion.identity);
        // This death effect will only be there for a second.
        Destroy(deathEffect.gameObject, 1f);
        // With no player there is no shake, as at 20 or more.
        float distanceFromPlayer = Player.Current ? Vector3.Distance(Player.Current.transform.position, transform.position) : 20f;
        // Shake strength falls off linearly, for example 2 at distance 0 and 0.5 at distance 15.
        // There is no shake at 20 or more.
        if(distanceFromPlayer < 20f)
            CameraController.AddScreenShakeOverTime((20f - distanceFromPlayer) / 10f, 0.125f);
        
        // Spawn a bunch of hacky little bits from the sprites, as a simple debris effect.
        foreach (SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer>())
        {
            // Don't destroy the shadows.
            if (renderer.GetComponent<Shadow>())
                continue;
            
            // Remove hierarchy link so they can fall apart :D
            renderer.transform.parent = null;
            // Add a physics collider.
            renderer.gameObject.AddComponent(typeof(SphereCollider));
            // Add a physics body so they fall apart.
            Rigidbody body = (Rigidbody)renderer.gameObject.AddComponent(typeof(Rigidbody));
            // This needs a layer named "Brass". If none exists, NameToLayer returns -1 and the
            // assignment fails.
            body.gameObject.layer = LayerMask.NameToLayer("Brass");
            // Only allow spinning around the Z axis.
            body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            // High drag so they stop faster.
            body.angularDrag = 1f;
            // Apply force in a random direction to give it some momentums.
            body.AddForce(Random.onUnitSphere*100f);
            // Apply torque also pseudorandomly to give spin to the object and how it falls.
            body.AddTorque(Random.onUnitSphere*100f);
            // Color the debris black to simulate burnt rubber or plastic.
            renderer.color = Color.black;
        }

        // The detached debris is no longer our child, so it outlives this destroy.
        Destroy(gameObject);
    }
    
    /// <summary>
    /// This is true if we can see the player... AKA no line of sight objects.
    /// </summary>
    protected bool canSeePlayer
    {
        get
        {
            // Returns false once the player is gone, so the firing branch is skipped.
            if (!Player.Current)
                return false;
            
            // Figure out our angle of sight to the player.
            Vector3 segment = Player.Current.transform.position - transform.position;
            // Get result of the raycast.
            RaycastHit hit;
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
    /// Called once at start.
    /// </summary>
    private IEnumerator Start()
    {
        // Esure our current health is what we want.
        HP = startingHP;
        // Blink forever.
        StartCoroutine(blink());
        // Loop forever.
        while (true)
        {
            // Get a new direction to meander in.
            // With no player the probe just meanders.
            Vector3 toPlayer = Player.Current ? Player.Current.transform.position - transform.position : Vector3.zero;
            // Move away from the player, with a bit of randomness.
            Vector3 dir = ((Vector3)Random.insideUnitCircle - toPlayer*2f).normalized;
            // This is the duration of the drive.
            float duration = Random.Range(0.125f, 1f);
            // The drive is frame-rate independent in duration. Force is added every frame, so the
            // total push still scales with the frame count.
            for (float f = 0; f < duration; f += Time.deltaTime)
            {
                // Check our wall distance...
                if (Physics.Raycast(transform.position, dir, wallStopDistance, wallLayerMask))
                {
                    // Wall is too close, so we continue.
                }
                // Good to drive.    
                else
                {
                    // Accelerate us in that direction.
                    GetComponent<Rigidbody>().AddForce(dir * moveForce);
                }
                // Wait a frame.
                yield return 0;
            }

            // Can we see the player?
            if (canSeePlayer)
            {
                // Gotta re-add the reder for the laser.
                laserSight.GetComponent<Renderer>().enabled = true;
                // Create a random offset vector that we will LERP so the tracking has a timer.
                Vector3 rndOffset = Random.insideUnitCircle.normalized;
                // This is how long the tracking should be visible for.
                float trackDuration = 0.66f;
                // Go for a few seconds, while there is a player to track...
                for (float f = 0f; f < 1f && Player.Current; f += Time.deltaTime / trackDuration)
                {
                    // Get the vector to the player, plus the random offset.
                    Vector3 toPlayerWithOffset = Player.Current.transform.position - transform.position +
                                                 (rndOffset * (1f - f));
                    // Set the starting position to be a bit in front of the barrel.
                    laserSight.SetPosition(0, transform.position + Vector3.forward*0.1f);
                    // Move it out 30 meters in the direction of the player. (beyond him)
                    laserSight.SetPosition(1, transform.position + toPlayerWithOffset.normalized*30f);
                    // Show it if we can actually see the player, otherwise no.
                    laserSight.GetComponent<Renderer>().enabled = (canSeePlayer);

                    // Wait a frame.
                    yield return 0;
                }

                // Stop drawing the line.
                laserSight.GetComponent<Renderer>().enabled = false;
                // Play SFX.
                AudioSource.PlayClipAtPoint(shootSfx, transform.position);
                // Instantiate the bullet.
                Bullet bullet =
                    Instantiate(bulletPrefab, transform.position, transform.rotation);
                // Rotate bullet rotation to face the target, if there still is one.
                if (Player.Current)
                    bullet.transform.rotation =
                        TransformExt.GetLookAt2DRotation(bullet.transform, Player.Current.transform.position);
            }
            // Wait a frame.    
            yield return 0;
        }
    }

    /// <summary>
    /// This does the normal blink animation, and then a little movement to simulate focus.
    /// </summary>
    /// <returns></returns>
    private IEnumerator blink()
    {
        // This runs separately from Start and ends only once the player is gone or this object is
        // destroyed.
        while (true)
        {
            // Abort if the player is dead.
            if (!Player.Current)
                yield break;
            
            // The eye points toward the player. The -0.1 on Z keeps it in front of the body.
            Vector3 toPlayer = Player.Current.transform.position - transform.position;
            eye.localPosition = toPlayer.normalized*0.1f - Vector3.forward*0.1f;
            yield return new WaitForSeconds(Random.Range(0.25f, 3f));
            // Play back a random blink animation.
            animator.SetTrigger(AnimatorPropertyKeys.Blink);
            // A random pitch between 0.8 and 1.2 varies each blink. This needs an AudioSource on
            // this object and a non-empty clips array.
            GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
            GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
            GetComponent<AudioSource>().Play();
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
