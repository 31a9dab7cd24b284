/*
 * Schedules its own destruction after DestroyInSeconds, but spawns the death effect at once in
 * Start, not when the object is destroyed.
 */
using UnityEngine;

public class ExplodeAfterSomeTimeOut : MonoBehaviour
{
	public float DestroyInSeconds = 0f;
	[SerializeField]
	protected GameObject deathPrefab;

	void Start()
	{
		Destroy(this.gameObject, DestroyInSeconds);

		GameObject death = Instantiate(deathPrefab, transform.position - Vector3.forward, Quaternion.identity);
		Destroy(death.gameObject, 1f);
	}
}
