/*
 * Keeps the object on the Player-tagged object each frame, spawns a ring of five shuriken prefabs
 * at start, and damages any GenericEnemy it collides with.
 */
using UnityEngine;
using System.Collections;

public class Shurikens : MonoBehaviour
{
    [SerializeField] protected LayerMask layerMask;
    [SerializeField] protected TrailRenderer tracer ;
    [SerializeField] protected bool bulletSurvivesEnemyHit = false;
    [SerializeField] protected Transform centerPoint;
    [SerializeField] protected Transform shurikenPrefab;
    [SerializeField] protected float speed = 20f;
    [SerializeField] protected int damageInflicted = 1;

    GameObject findPlayer;
    



    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

// Use this for initialization
    void Start ()
    {
        // Looked up once; Update requires that a Player-tagged object existed at start.
        findPlayer = GameObject.FindWithTag("Player");
        StartCoroutine(SpawnMultiples());
	}

    void OnCollisionEnter(Collision collisionInfo)
    {
        print("Detected collision between " + gameObject.name + " and " + collisionInfo.collider.name);
        // Only an object with GenericEnemy takes damage; anything else it touches is left alone.
        GenericEnemy enemy = collisionInfo.gameObject.GetComponent<GenericEnemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(transform.position, collisionInfo.relativeVelocity, damageInflicted, "Nobody", 0);
        }
        
    }
    IEnumerator SpawnMultiples()
    {
        int shurikens = 5;
        int i = 0;
        do
        {
            // 360/5 is 72, so the five spawns are 72, 144, 216, 288 and 360 degrees past the
            // start, 0.05 seconds apart, leaving centerPoint where it began.
            centerPoint.Rotate(new Vector3(0, 0, 360 / shurikens));
            Instantiate(shurikenPrefab, transform.position, centerPoint.rotation);
            yield return new WaitForSeconds(.05f);
            i++;
        } while (i < shurikens);
    }

    // Update is called once per frame
    void Update ()
    {
        // Overwrites the position every frame, so this object moves with the player.
        transform.position = findPlayer.transform.position;
    }
}
