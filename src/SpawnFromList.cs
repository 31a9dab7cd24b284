/*
 * On a repeating timer, spawns bursts of random prefabs at this object, one every spawnDelay
 * seconds, optionally with a random z rotation. With stopSpawningAtLifetimeMax set, each spawn is
 * counted and Update cancels the timer once the count reaches lifetimeMaxSpawned.
 */
using UnityEngine;
using System.Collections;

public class SpawnFromList : MonoBehaviour {

	public Transform[] myPrefabs;
	public int flipCoin;
	public float delayUntilSpawnerBecomesActiveInSeconds = 5f;
	public float spawnFrequencyInSeconds = 5f;
	public int maximumSpawnCount = 5;
	public int mySpawned = 8;
	public int minSpawn = 5;
	public int maxSpawn = 15;
	public float spawnDelay = 0.03f;
	public bool randomizeZRotation;
	
	
	public bool stopSpawningAtLifetimeMax;
	public int lifetimeMaxSpawned;
	private int lifetimeSpawnCount;
	
	void Awake(){
		InvokeRepeating("CheckSpawnPowerUp", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	}
	
	void Update(){
		// This only stops new bursts; a burst already running finishes, so the count can end above
		// the cap.
		if(stopSpawningAtLifetimeMax && (lifetimeSpawnCount >= lifetimeMaxSpawned)){
			CancelInvoke("CheckSpawnPowerUp");
		}
	}
	
	void CheckSpawnPowerUp(){
		
		flipCoin = Random.Range(0,myPrefabs.Length);
		StartCoroutine(SpawnMultiples());
	}

    IEnumerator SpawnMultiples()
    {
		mySpawned = Random.Range(minSpawn, maxSpawn);

		for (int i = 0; i < mySpawned; i++){
			flipCoin = Random.Range(0,myPrefabs.Length);
			if(randomizeZRotation){
				// Integer Range gives whole degrees from 0 to 359.
				Instantiate(myPrefabs[flipCoin], transform.position, Quaternion.Euler(0, 0, Random.Range(0,360)));
			}
			else{
				Instantiate(myPrefabs[flipCoin], transform.position, transform.rotation);
			}
			
			yield return new WaitForSeconds(spawnDelay);
			if(stopSpawningAtLifetimeMax){
				lifetimeSpawnCount++;
			}
         }
    }

}
