using UnityEngine;

/// <summary>
/// Returns this object to the "Projectiles" pool after DespawnInSeconds. OnEnable sets RunDespawn,
/// so the timer is rescheduled each time the pooled object is re-enabled.
/// </summary>
public class DespawnAfterSomeTimeOut : MonoBehaviour {

	public float DespawnInSeconds;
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
        PathologicalGames.PoolManager.Pools["Projectiles"].Despawn(transform, DespawnInSeconds);
		RunDespawn = false;
	}
	
	void OnEnable(){
		RunDespawn = true;
	}
	
	void OnDisable(){
		RunDespawn = false;
	}
}
