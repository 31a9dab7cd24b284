/*
 * Does the same as FireShrapnel, but as a coroutine Start. Bullets are always instantiated, and
 * each shot is followed by a wait.
 */
using UnityEngine;
using System.Collections;

public class FireShrapnelDelay : MonoBehaviour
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
	[SerializeField]
	protected float delayBetweenShots = 0.001f;

	[SerializeField]
	protected Bullet bulletPrefab;

	[SerializeField]
	protected bool isExplodePrefabPooled = false;
	[SerializeField]
	protected GameObject explodePrefab;

	[SerializeField]
	protected bool killGameObject = true;

	IEnumerator Start()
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

		// The maximum is excluded unless it equals the minimum; with the defaults the count is 8.
		bulletsToShoot = Random.Range (minBulletsToShoot, maxBulletsToShoot);

		if (bulletsToShoot > 1) 
		{
			for (int i = 0; i < bulletsToShoot; i++) 
			{
				muzzle.Rotate (new Vector3 (0, 0, multiShotRadius / bulletsToShoot));

				Instantiate (bulletPrefab, transform.position, muzzle.rotation);

				// WaitForSeconds resumes no earlier than the next frame, so with the tiny default
				// delay about one bullet leaves per frame.
				yield return new WaitForSeconds(delayBetweenShots);

				if (speakSFX.Length > 0) 
				{
					// The sound plays after the wait, so it follows its bullet by at least one
					// frame.
					AudioSource.PlayClipAtPoint (speakSFX [Random.Range (0, speakSFX.Length)], transform.position);
				}

				// The object is destroyed only after the last bullet; destroying it earlier would
				// stop this coroutine.
				if (killGameObject && i == bulletsToShoot - 1) 
				{
					Destroy (this.gameObject);
				}
			}
		}
	}
}
