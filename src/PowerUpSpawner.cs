using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PowerUpSpawner:MonoBehaviour {

	/// <summary>
	/// Static set of enabled spawners, so ResetSpawners can restart them all. Disabled spawners
	/// drop out and are not reset.
	/// </summary>
	public static readonly HashSet<PowerUpSpawner> Register = new HashSet<PowerUpSpawner>();
	
	List<Transform> _activeInstances = new List<Transform>();

	public float delayUntilSpawnerBecomesActiveInSeconds = 5.0f;
	public float spawnFrequencyInSeconds = 5.0f;
	public int maximumSpawnCount = 5;

	public Transform[] myPrefabs;    //Array of power-up prefabs to choose from

	public int flipCoin;



	/// <summary>
	/// Cancels before rescheduling. Without the cancel, each reset would add one more repeating
	/// call.
	/// </summary>
	public static void ResetSpawners() {

		foreach (PowerUpSpawner spawner in Register) {
			spawner.CancelInvoke("CheckSpawnPowerUp");
			spawner.InvokeRepeating("CheckSpawnPowerUp", spawner.delayUntilSpawnerBecomesActiveInSeconds, spawner.spawnFrequencyInSeconds);
		}
	}

	void Awake () {
		// Scheduled in Awake, so the timer starts even if the object begins disabled.
		InvokeRepeating ("CheckSpawnPowerUp", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	
	}
	
	void OnEnable() {
		
		Register.Add(this);
		
	}
	
	void OnDisable() {
		
		Register.Remove(this);
		
	}

	/// <summary>
	/// Power-ups this spawner created go away with it. References that are already destroyed
	/// compare equal to null and are skipped.
	/// </summary>
	void OnDestroy() {
		foreach (Transform instance in _activeInstances) {
			if (instance != null) {
				Destroy(instance.gameObject);
			}
		}
		_activeInstances.Clear();
	}
	
	void CheckSpawnPowerUp () {

		// Filter the list to only retain the _activeInstances that aren't destroyed.
		_activeInstances.RemoveAll(instance => instance == null);

		// Don't spawn more items if there are too many already on the screen.
		if (_activeInstances.Count >= maximumSpawnCount) {
			return;
		}

				// The integer Range excludes the upper bound, so the index is always valid. An
				// empty array gives 0 and the lookup then throws.
				flipCoin = Random.Range(0, myPrefabs.Length); //Randomly selects from the array.
				Debug.Log("flipcoin = " + flipCoin);

				//Test if area is clear
				if(	Physics2D.OverlapCircle(transform.position,0.5f,1 << myPrefabs[flipCoin].gameObject.layer) == null) {
					
					Transform newInstance = Instantiate(myPrefabs[flipCoin],transform.position,Quaternion.Euler(0,0, Random.Range(0,0)));
					_activeInstances.Add(newInstance);
					Debug.Log("new prefab = "+myPrefabs[flipCoin]);
				}
	}

}
