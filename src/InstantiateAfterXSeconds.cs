/*
 * After afterXSeconds counted from Start, spawns afterDeathPrefab one unit toward negative Z from
 * this object's position. It comes from the Projectiles pool when the pooled flag is set,
 * otherwise as a plain instance; with no prefab assigned, nothing spawns.
 */
using UnityEngine;
using System.Collections;

public class InstantiateAfterXSeconds : MonoBehaviour
{
	[SerializeField]
	protected bool isAfterDeathPrefabPooled;

	[SerializeField]
	protected GameObject afterDeathPrefab;

	[SerializeField]
	public float afterXSeconds;

	void Start(){

		StartCoroutine(Example());
	}

	IEnumerator Example()
	{
		// WaitForSeconds counts scaled time, so Time.timeScale stretches the delay.
		yield return new WaitForSeconds(afterXSeconds);

		if (afterDeathPrefab != null)
		{

			if (isAfterDeathPrefabPooled)
			{
				Transform explodePrefabInstance = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(afterDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
			}
			else
			{
				// Create the after-death prefab that was set in the inspector.
				GameObject afterDeath = Instantiate(afterDeathPrefab, transform.position - Vector3.forward, Quaternion.identity);
			}
		}
	}

}
