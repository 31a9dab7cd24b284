/*
 * Drops items near this object on a timer once the linked sidekick is free. Update advances a
 * timer while dropping is allowed; once it passes numberOfSecondsBetweenDrops, DropItem spawns a
 * random prefab, pooled or instantiated, at a random or zero offset and resets the timer to zero,
 * and without repeatDropingItem the first drop is the last.
 */
using UnityEngine;

public class SidekickMedic : MonoBehaviour {

	[SerializeField] protected bool dropItemAfterSomeTime;
	[SerializeField] protected float numberOfSecondsBetweenDrops = 5;
	[SerializeField] protected bool repeatDropingItem;
	/// <summary>
	/// Cleared after the first drop when repeating is off, which stops all later drops.
	/// </summary>
	private bool keepRepeatingTheItemDrop = true;
	[SerializeField] protected bool isDropItemPrefabPooled;
	[SerializeField] protected GameObject[] dropItemAfterSomeTimePrefab;
	public GameObject sidekickGameObject;
	private bool HasMedicMedicBeenFreed;
	private float secondsSinceLastItemDrop = 0;
	public bool randomizeSpawnLocation;
	public float minX = -1;
	public float maxX = 1;
	public float minY = -1;
	public float maxY = 1;
	private Vector3 localOffset;
	
	
	void Update(){
		// A prisoner sidekick's freed state is followed; any other sidekick is free from the start.
		if(sidekickGameObject.GetComponent<Sidekick>().isPrisoner){
			HasMedicMedicBeenFreed = sidekickGameObject.GetComponent<Sidekick>().sidekickIsFree;
		}
		else{
			HasMedicMedicBeenFreed = true;
		}
		// The timer only runs while freed, so with the default 5 the first drop comes on the frame
		// after 5 seconds of freedom.
		if( (dropItemAfterSomeTime == true) && (keepRepeatingTheItemDrop == true) && HasMedicMedicBeenFreed == true){
			if(secondsSinceLastItemDrop > numberOfSecondsBetweenDrops){
				DropItem();
				if(repeatDropingItem == false){
					keepRepeatingTheItemDrop = false;
				}
			}
			else{
				secondsSinceLastItemDrop += Time.deltaTime;
			}
		}
	}
	
	
	private void DropItem(){
		
		if(randomizeSpawnLocation){
			localOffset = new Vector3(Random.Range(minX,maxX), Random.Range(minY, maxY), 0);
		}
		else{
			localOffset = new Vector3(0,0,0);
		}
		
		if( isDropItemPrefabPooled == true ){
			// Integer Random.Range excludes its max, so any index of a non-empty array can be
			// picked.
			Transform instance = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(dropItemAfterSomeTimePrefab[Random.Range(0,dropItemAfterSomeTimePrefab.Length)], transform.position + localOffset, Quaternion.identity);
		}
		else {
			GameObject instance = Instantiate(dropItemAfterSomeTimePrefab[Random.Range(0,dropItemAfterSomeTimePrefab.Length)], transform.position + localOffset, Quaternion.identity);
		}
		secondsSinceLastItemDrop = 0;
	}

}
