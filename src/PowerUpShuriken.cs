/*
 * On player pickup, spawns DamagerPrefab at the pickup's position, one unit lower on z and with no
 * rotation, and counts as collected; other actors are refused.
 */
using UnityEngine;
using UnityEngine.Serialization; // For FormerlySerializedAsAttribute

public sealed class PowerUpShuriken:PowerUp {
	
	[SerializeField, FormerlySerializedAs("damagerPrefab")]
	private GameObject _damagerPrefab;

	public GameObject DamagerPrefab {
		get { return _damagerPrefab; }
		set { _damagerPrefab = value; }
	}
	
	protected override bool OnActorCollect(GameObject actor)
	{
		if (actor.CompareTag("Player")) {
			return OnPlayerCollect(actor);
		}
		return false;
	}

	private bool OnPlayerCollect(GameObject actor)
	{
		
		Instantiate(DamagerPrefab, transform.position - Vector3.forward, Quaternion.identity);
		return true;
	}
}
