/*
 * Follows the player and, on a repeating timer, may spawn one prefab at a fixed world x on the
 * left or right edge, at the player's height plus a random offset, with a random uniform scale.
 * Left-side spawns are turned 180 degrees about z; right-side ones keep this object's rotation.
 */
using UnityEngine;

public class SpawnChoppas : MonoBehaviour {


	public int minSpawnY;
	public GameObject prefabChoppa;
	public float delayUntilSpawnerBecomesActiveInSeconds = 5f;
	public float spawnFrequencyInSeconds = 5f;
	public float chanceOfChoppaSpawning = .5f;
	
	public int maxSpawnY = 200;
	public int spawnLeftSide = -80;
	public int spawnRightSide = 80;
	public float minScale = .8f;
	public float maxScale = 1.2f;

	void Awake(){
		InvokeRepeating("CheckSpawnChoppa", delayUntilSpawnerBecomesActiveInSeconds, spawnFrequencyInSeconds);
	}
	
	void CheckSpawnChoppa(){
		float coinFlip = Random.Range(0.0f, 1.0f);
		int sideFlip = Random.Range(0,2);
		float spawnHeight = transform.position.y + Random.Range(minSpawnY,maxSpawnY);
		
		// coinFlip lies in 0 to 1, so a chance of 0.5 spawns about half the time and 1 spawns
		// every time.
		if( chanceOfChoppaSpawning >= coinFlip ){
			GameObject instance = Instantiate(prefabChoppa, transform.position, transform.rotation);
			
			if(sideFlip == 0){
				instance.transform.position = new Vector3(spawnLeftSide, spawnHeight, 0);
				instance.transform.rotation = Quaternion.Euler(0, 0, 180);
			}
			else{
				instance.transform.position = new Vector3(spawnRightSide, spawnHeight, 0);
			}
			
			float randomScale = Random.Range(minScale, maxScale);
			instance.transform.localScale = new Vector3(randomScale, randomScale, randomScale);

		}
		
	}
	
	void Update(){
		if(Player.Current != null){
			transform.position = Player.Current.transform.position;
		}
	}
}
