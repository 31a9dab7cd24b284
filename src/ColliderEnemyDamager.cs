using UnityEngine;

/// <summary>
/// This collider is used to "damage" enemies that the player's bullet collides with, it is placed on the player.
/// </summary>
public class ColliderEnemyDamager : MonoBehaviour {
	[SerializeField] protected LayerMask layerMask;
	private GameObject findPlayer;

	[SerializeField] protected float speed = 20;
	public float Speed
	{
		get { return speed; }
		set { speed = value; }
	}
	[SerializeField] protected int damageInflicted = 1;

	[SerializeField] protected TrailRenderer tracer;
	[SerializeField] protected bool bulletSurvivesEnemyHit;


	void Start () {
		findPlayer = GameObject.FindWithTag("Player");
	}

	void OnCollisionEnter(Collision collisionInfo) {
		// this acts like raycast effect; only an object with GenericEnemy takes damage
		GenericEnemy enemy = collisionInfo.gameObject.GetComponent<GenericEnemy>();
		if (enemy != null) {
			enemy.TakeDamage(transform.position, collisionInfo.relativeVelocity, this.damageInflicted, "Nobody", 0);
		}
	}
	
	void Update () {
		// Tracks the player's position each frame; an object tagged Player must exist at Start.
		this.transform.position = findPlayer.transform.position;
	}
}
