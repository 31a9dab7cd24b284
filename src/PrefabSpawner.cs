using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Repeatedly spawns one prefab at this position. It caps how many of its instances can exist at
/// once.
/// </summary>
public class PrefabSpawner:MonoBehaviour {

	public static readonly HashSet<PrefabSpawner> Register = new HashSet<PrefabSpawner>();
	
	List<Transform> _activeInstances = new List<Transform>();

	public float delayUntilSpawnerBecomesActiveInSeconds = 5.0f;
	public float spawnFrequencyInSeconds = 5.0f;
	public int maximumSpawnCount = 5;

	public Transform prefab;    //Prefab to instantiate

	/// <summary>
	/// Reschedules every enabled spawner from its start delay. Cancelling first avoids stacking
	/// repeats.
	/// </summary>
	public static void ResetSpawners() {

		foreach (PrefabSpawner spawner in Register) {
			spawner.CancelInvoke("CheckSpawnPrefabs");
			spawner.InvokeRepeating("CheckSpawnPrefabs", spawner.delayUntilSpawnerBecomesActiveInSeconds, spawner.spawnFrequencyInSeconds);
		}
	}

	void Awake () {
		InvokeRepeating ("CheckSpawnPrefabs", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	
	}
	
	void OnEnable() {
		
		Register.Add(this);
		
	}
	
	void OnDisable() {
		
		Register.Remove(this);
		
	}
	
	/// <summary>
	/// Destroying the spawner also destroys the instances it spawned that are still alive.
	/// </summary>
	void OnDestroy() {
		foreach (Transform instance in _activeInstances) {
			if (instance != null) {
				Destroy(instance.gameObject);
			}
		}
		_activeInstances.Clear();
	}
	
	void CheckSpawnPrefabs () {

		// Filter the list to only retain the _activeInstances that aren't destroyed.
		_activeInstances.RemoveAll(instance => instance == null);

		// Don't spawn more items if there are too many already on the screen.
		if (_activeInstances.Count >= maximumSpawnCount) {
			return;
		}

				//Test if area is clear
				if(	Physics2D.OverlapCircle(transform.position,0.5f,1 << prefab.gameObject.layer) == null) {
					
					// The integer Range gives 0 to 359 degrees around z.
					Transform newInstance = Instantiate(prefab,transform.position,Quaternion.Euler(0,0, Random.Range(0,360))); //Spawn with a random rotation
					_activeInstances.Add(newInstance);
				}
	}

}
