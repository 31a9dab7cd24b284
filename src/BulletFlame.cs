using UnityEngine;

/// <summary>
/// Moves along local up each frame and raycasts ahead to damage Damageable targets on the layer
/// mask.
/// </summary>
public class BulletFlame : MonoBehaviour
{
	[SerializeField]
	protected LayerMask layerMask;
	[SerializeField]
	protected TrailRenderer tracer;
	[SerializeField]
	protected bool bulletSurvivesEnemyHit;

    // these parameters can be set directly through the editor by dragging this script onto the enemy. or
    // can be set through code when spawning the bullet by calling GetComponent on it and setting these parameters
    [SerializeField]
    protected float speed = 20.0F;
	[SerializeField]
	protected float minSpeed = 20f;
	[SerializeField]
	protected float maxSpeed = 20f;
	[SerializeField]
	protected int damageInflicted = 1;

    public float Speed {
        get { return speed; }
        set { speed = value; }
    }

	void Update ()
	{
		float distanceToTravel = Speed * Time.deltaTime;

	    // Zero or negative speed leaves the bullet in place, with no hit test.
	    if (distanceToTravel > 0) {
	        RaycastHit hit;
	        // The ray covers exactly this frame's step, so a fast bullet cannot pass through a
	        // collider between frames.
	        if (Physics.Raycast(transform.position, transform.up, out hit, distanceToTravel, layerMask.value)) {
				Damageable d = (Damageable)hit.collider.gameObject.GetComponent(typeof(Damageable));
				// fire ze missiles
				if( d != null )
	            	d.TakeDamage(hit.point, transform.up * speed, damageInflicted, "Nobody", 0);
				// Enemies are passed through only when bulletSurvivesEnemyHit is set; any other
				// hit destroys the bullet.
				if (hit.collider.CompareTag("Enemy") && bulletSurvivesEnemyHit == true) {
					// bullet has hit enemy but we want the bullet to continue instead of being destroyed, so do
					// nothing
				}
				else {
					// destroy the tracer and trail - the trail will play a little longer for dramatic effect :o)
					if (tracer) {
						// Detaching the trail lets it outlive the bullet for one second.
						tracer.transform.parent = null;
						Destroy(tracer.gameObject, 1f);
					}

	            	Object.Destroy(gameObject);
				}
	        }
	        else {
	            // our position as a normalized vector * how far we should travel
	            transform.Translate(Vector3.up * distanceToTravel);

				// set the Z of the bullet to 0
				transform.Translate(-(Vector3.forward) * transform.position.z);
	        }
	    }
	}
}
