/*
 * On a repeating timer set up in Awake, starts a burst that spawns random prefabs at this object's
 * position and rotation, one every spawnDelay seconds. Bursts run as coroutines, so a burst longer
 * than spawnFrequencyInSeconds overlaps the next.
 */
using UnityEngine;
using System.Collections;

public class SpawnCash : MonoBehaviour {

	public Transform[] myPrefabs;
	public int flipCoin;
	public float delayUntilSpawnerBecomesActiveInSeconds = 5f;
	public float spawnFrequencyInSeconds = 5f;
	public int maximumSpawnCount = 5;
	public int mySpawned = 8;
	public int minSpawn = 5;
	public int maxSpawn = 15;
	public float spawnDelay = 0.03f;
	
	void Awake(){
		InvokeRepeating("CheckSpawnPowerUp", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	}
	
	void CheckSpawnPowerUp(){
		

		flipCoin = Random.Range(0,myPrefabs.Length);
		Debug.Log("flipcoin = " + flipCoin);
		StartCoroutine(SpawnMultiples());
	}

    IEnumerator SpawnMultiples()
    {
		// Integer Range excludes its max: the defaults give 5 to 14 items.
		mySpawned = Random.Range(minSpawn, maxSpawn);

		for (int i = 0; i < mySpawned; i++){
			flipCoin = Random.Range(0,myPrefabs.Length);
			Instantiate(myPrefabs[flipCoin], transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnDelay);
         }
    }

}
