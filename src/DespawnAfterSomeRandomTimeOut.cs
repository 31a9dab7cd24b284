using UnityEngine;

/// <summary>
/// Returns this object to the "Projectiles" pool after a random delay. OnEnable sets RunDespawn, so
/// each reuse from the pool schedules a new despawn in the next Update. Start covers the first
/// spawn and clears the flag.
/// </summary>
public class DespawnAfterSomeRandomTimeOut : MonoBehaviour {

	public float DespawnInSecondsRangeLow = 3;
	public float DespawnInSecondsRangeHigh = 5;
	public bool adjustBasedUponDifficulty;
	int currentDifficulty;
	bool RunDespawn;
	
	void Start () {
		Despawn ();
	}
	
	// Update is called once per frame
	void Update () {
		if (RunDespawn)
			Despawn ();
	}
	
	void Despawn(){
		float RandomDespawnInSeconds = Random.Range(DespawnInSecondsRangeLow, DespawnInSecondsRangeHigh);
		// Dividing scales the delay by difficulty. For a 4-second roll, level 4 gives about 2.67
		// s, level 3 about 3.48 s, level 1 gives 8 s, and any other value gives about 5.33 s.
		if(adjustBasedUponDifficulty == true){
			currentDifficulty = PlayerPrefs.GetInt("difficulty");
			if(currentDifficulty == 4){
				RandomDespawnInSeconds /=1.5f;
			}
			else if(currentDifficulty == 3){
				RandomDespawnInSeconds /=1.15f;
			}
			else if(currentDifficulty == 1){
				RandomDespawnInSeconds /=0.5f;
			}
			else{
				RandomDespawnInSeconds /=0.75f;
			}

		}
        PathologicalGames.PoolManager.Pools["Projectiles"].Despawn(transform, RandomDespawnInSeconds);
		RunDespawn = false;
	}
	
	void OnEnable(){
		RunDespawn = true;
	}
	
	void OnDisable(){
		RunDespawn = false;
	}
}
