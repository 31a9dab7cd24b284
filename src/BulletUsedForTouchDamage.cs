using UnityEngine;

/// <summary>
/// Stationary hazard that damages whatever its fixed 10-unit ray touches, then destroys itself.
/// </summary>
public class BulletUsedForTouchDamage : MonoBehaviour {
	//For stuff that touching will bring harm to enemy and player
	
	[SerializeField]
	protected LayerMask layerMask;
	[SerializeField]
	protected TrailRenderer tracer;
	
	[SerializeField]
	protected float speed = 20;
	[SerializeField]
	protected int damageInflicted = 1;
	
	public float Speed {
		get {
			return speed;
		}
		set {
			speed = value;
		}
	}
	
	
	void Update () {
		// Fixed range rather than speed per frame, so the check is frame-rate independent and
		// always positive.
		var distance = 10;
		if (distance > 0) {
			var hit = new RaycastHit();
			if (Physics.Raycast(transform.position, transform.up, out hit, distance, layerMask)) {
				var damageable = (Damageable) hit.collider.gameObject.GetComponent(typeof(Damageable));
				if (damageable != null) {
					// Reported as owned by Nobody with type 0, which matches no stat counter.
					damageable.TakeDamage(hit.point, transform.up * speed, damageInflicted, "Nobody", 0);
					Debug.Log("DAMAGE!");
				}
				if (tracer)
				{
					tracer.transform.parent = null;
					Destroy(tracer.gameObject, 1f);
				}
				Destroy(gameObject);
			} else {
				//stays where it is until its ray finds a target
				//prevent bullets from drifting during going down the z axis
				transform.Translate(-Vector3.forward * transform.position.z);
			}
		}
	}
}
