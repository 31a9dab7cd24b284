using System.Collections;
using UnityEngine;

/// <summary>
/// Small cube monster. Weak but annoying: it wanders around and sprays bullets in a full circle.
/// </summary>
public class CubeMonster : MonoBehaviour, Damageable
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
    /// This is the muzzle that we rotate to aim each bullet.
    /// </summary>
    [SerializeField]
    protected Transform muzzle;

    /// <summary>
    /// This is an array of different audio clips.
    /// </summary>
    [SerializeField]
    protected AudioClip[] speakSFX;

    /// <summary>
    /// This is the speed that our monster moves at.
    /// </summary>
    [SerializeField]
    protected float moveSpeed = 5f;

    /// <summary>
    /// This is how far away from a wall that we will stop at,
    /// </summary>
    [SerializeField]
    protected float wallStopDistance = 3f;

    /// <summary>
    /// What layers exactly do we define as a wall?
    /// </summary>
    [SerializeField]
    protected LayerMask wallLayerMask = 1;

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
    protected Animator animator;
    
    /// <summary>
    /// Used to color the monster red concurrently for fire-warning.
    /// </summary>
    [SerializeField]
    protected SpriteRenderer mainSprite;
    
    /// <summary>
    /// This is the amount of HP we start with.
    /// </summary>
    [SerializeField]
    protected int startingHP = 15;
    
    /// <summary>
    /// This is the Damage function that all damageables needs to implement
    /// </summary>
    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody",
        int whatTypeOfBullet = 0)
    {
        // Already dead (destroyed at the end of this frame): a second hit does nothing.
        if (HP == 0)
            return;
        // The blood sits one unit toward the camera (negative Z) so it draws in front of the
        // sprite at the hit point.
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
    /// How much damage do we have?
    /// </summary>
    protected int HP
    {
        // Reads the raw value. Only the setter runs the death check.
        get { return _hp; }
        set
        {
            // Every write clamps to zero or more, and reaching zero calls Die. TakeDamage writes
            // no second 0 on an object already being destroyed.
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
        // The death effect spawns one unit toward the camera at our position. Nothing here uses
        // lastDamageVelocity.
        GameObject deathEffect = Instantiate(deathPrefab, (transform.position - Vector3.forward), Quaternion.identity);
        // This death effect will only be there for a second.
        Destroy(deathEffect.gameObject, 1f);
        // Destroy takes effect at the end of the frame, so the Start coroutine stops with this
        // object.
        Destroy(gameObject);
    }

    /// <summary>
    /// This is true if we can see the player... AKA no line of sight objects.
    /// </summary>
    protected bool canSeePlayer
    {
        // No player means nothing to see. The ray hits any layer, so the first collider on the
        // segment decides visibility.
        get
        {
            if (!Player.Current)
                return false;
            // Figure out our angle of sight to the player.
            Vector3 segment = Player.Current.transform.position - transform.position;
            // Get result of the raycast.
            RaycastHit hit;
            // The ray length is the exact distance to the player, so nothing beyond the player
            // counts. If nothing is hit, the view is treated as clear.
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
    /// Behavioral routine that starts at the start of the level.
    /// </summary>
    /// <returns></returns>
    private IEnumerator Start()
    {
        // Esure our current health is what we want.
        HP = startingHP;
        // Loop forever.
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
                // Each step waits one frame and accumulates deltaTime, so the drive lasts duration
                // seconds whatever the frame rate. When a wall is within wallStopDistance, the
                // previous velocity is left unchanged rather than zeroed.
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
                        GetComponent<Rigidbody>().velocity = dir * moveSpeed;
                    }
                    // Wait a frame.
                    yield return 0;
                }

                // This is the duration of the wait after driving.
                for (float f = 0; f < .25f; f += Time.deltaTime)
                // Wait a frame.
                    yield return 0;

                // Shoot however many bullets.
                int bulletsToShoot = 32;
                // Count them.
                for (int i = 0; i < bulletsToShoot; i++)
                {
                    // Rotate.
                    muzzle.Rotate(new Vector3(0,0,360f / bulletsToShoot));
                    // Instantiate the bullet.
                    Instantiate(bulletPrefab, transform.position, muzzle.rotation);

                    // 32 bullets at 0.05s each makes about 1.6s per volley. Each bullet turns the
                    // muzzle by 360/32 = 11.25 degrees, so a volley covers the full circle and the
                    // muzzle ends where it began.
                    yield return new WaitForSeconds(0.05f);
                    // The flash alternates red on even shots and white on odd ones.
                    mainSprite.color = i % 2 == 0 ? Color.red : Color.white;
                    // speakSFX must be non-empty, or the index into it is out of range.
                    AudioSource.PlayClipAtPoint(speakSFX[Random.Range(0,speakSFX.Length)], transform.position);
                }
                // Resets the colour so the sprite never stays red after a volley.
                mainSprite.color = Color.white;

                // This is the duration of the wait after firing.
                yield return new WaitForSeconds(.5f);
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
