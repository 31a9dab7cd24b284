/*
 * In Start it spawns an explosion and fires a fan of bullets from the muzzle. Both the explosion
 * and the bullets can come from the "Projectiles" pool or from Instantiate.
 */
using UnityEngine;

public class FireShrapnel : MonoBehaviour
{
	[SerializeField]
	protected AudioClip shootSfx;

	[SerializeField]
	protected Transform muzzle;

	[SerializeField]
	protected AudioClip[] speakSFX;

	[SerializeField]
	protected float multiShotRadius;

	[SerializeField]
	protected int bulletsToShoot = 8;
	[SerializeField]
	protected int minBulletsToShoot = 8;
	[SerializeField]
	protected int maxBulletsToShoot = 8;

	public bool isBulletPrefabsPooled = false;
	[SerializeField]
	protected Bullet bulletPrefab;

	[SerializeField]
	protected bool isExplodePrefabPooled = false;
	[SerializeField]
	protected GameObject explodePrefab;

	[SerializeField]
	protected bool killGameObject = true;

	void Start()
	{
		if(isExplodePrefabPooled)
		{
			Transform explodePrefabInstance = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn 
				(explodePrefab, transform.position, muzzle.rotation);
		}
		else
		{
			Instantiate (explodePrefab, transform.position, muzzle.rotation);
		}

		// The integer overload excludes the maximum, but returns the minimum when the two values
		// are equal, so the defaults of 8 and 8 give 8.
		bulletsToShoot = Random.Range (minBulletsToShoot, maxBulletsToShoot);

		// A count of 0 or 1 fires nothing.
		if (bulletsToShoot > 1) 
		{
			for (int i = 0; i < bulletsToShoot; i++) 
			{
				// Rotates the muzzle itself before each shot, so the bullets fan out. Example: a
				// radius of 360 with 8 bullets gives 45° steps.
				muzzle.Rotate (new Vector3 (0, 0, multiShotRadius / bulletsToShoot));

				if(isBulletPrefabsPooled)
				{
					Transform bulletSpawner = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn 
						(bulletPrefab.name, transform.position, muzzle.rotation);
				}
				else
				{				
					Instantiate (bulletPrefab, transform.position, muzzle.rotation);
				}

				if (speakSFX.Length > 0) 
				{
					AudioSource.PlayClipAtPoint (speakSFX [Random.Range (0, speakSFX.Length)], transform.position);
				}

				if (killGameObject) 
				{
					// Destroy only takes effect at the end of the frame, so the loop still fires
					// every bullet.
					Destroy (this.gameObject);
				}
			}
		}
	}
}
