/*
 * Follows the player and, on a repeating timer, may spawn one prefab to the player's left or right
 * at the player's height plus a random offset, with a random uniform scale; left-side spawns are
 * turned 180 degrees about z.
 */
using UnityEngine;

public class SpawnChoppasAllRelativeToPlayer : MonoBehaviour {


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
		// Integer Range excludes its max: with the player at y 10 and the defaults, heights run
		// from 10 to 209.
		float spawnHeight = transform.position.y + Random.Range(minSpawnY,maxSpawnY);
		
		if( chanceOfChoppaSpawning >= coinFlip ){
			GameObject instance = Instantiate(prefabChoppa, transform.position, transform.rotation);
			
			if(sideFlip == 0){
				// Offsets are relative to the player: at x 30 the defaults give -50 on the left
				// and 110 on the right.
				instance.transform.position = new Vector3(transform.position.x + spawnLeftSide, spawnHeight, 0);
				instance.transform.rotation = Quaternion.Euler(0, 0, 180);
			}
			else{
				instance.transform.position = new Vector3(transform.position.x + spawnRightSide, spawnHeight, 0);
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
