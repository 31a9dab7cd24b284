using UnityEngine;

public class ArmorShardDamager : MonoBehaviour
{
    [SerializeField] protected bool bulletSurvivesEnemyHit;
    private GameObject findPlayer;

    [SerializeField] protected GameObject bloodPrefab;

    private float nextFire;
    [SerializeField] protected ParticleSystem muzzleSmoke;

    // Bullet that spawns (shell) to be shot
    [SerializeField] protected Bullet bulletPrefab;
    [SerializeField] protected Transform bulletSpawnPoint;

    // Bullet speed
    [SerializeField] protected float speed = 20f;

    // Damage inflicted when shell hits an enemy
    [SerializeField] protected int damageInflicted = 1;

    // HP
    public int HP = 1;

    public float fireRate = 0.5f;

    // Use this for initialization
    void Start()
    {
        
    }

    public void TakeDamage(Vector3 position, Vector3 velocity, int damageReceived, string whoDidTheDamage = "Nobody", int whatTypeOfBullet = 0)
    {
        // Blood spawns one unit toward the camera side of the hit and is removed after a second.
        GameObject blood = Instantiate(bloodPrefab, position - Vector3.forward, Quaternion.identity);
        Destroy(blood.gameObject, 1f);
        // Damage may exceed HP; any result under 1 destroys the object, so HP is never stored at
        // zero or below.
        int newHP = HP - (damageReceived);
        print("newHP=" + newHP);
        if (newHP < 1)
        {
            Destroy(gameObject);
        }else{
            HP = newHP;
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        print("Detected collision between " + gameObject.name + " and " + collisionInfo.collider.name);
        // Only an object with GenericEnemy takes damage; anything else it touches is left alone.
        GenericEnemy enemy = collisionInfo.gameObject.GetComponent<GenericEnemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted);
        }

    }

    private void OnCollisionStay(Collision collisionInfo)
    {

    }

	void Update()
	{
        // Holding the button fires repeatedly, at most once every fireRate seconds.
        if (Input.GetMouseButton(0) && Time.time > nextFire)
        {
            // Schedules from now, so a pause in holding does not bank extra shots.
            nextFire = Time.time + fireRate;
            Fire();
        }
	}

	// Create a new shell
	void Fire()
	{
        Instantiate(bulletPrefab, bulletSpawnPoint.position, transform.rotation);
	}
}
