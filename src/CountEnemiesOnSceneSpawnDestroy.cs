using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts Enemy-tagged objects each frame after a start delay, using the same rule as
/// CountEnemiesOnScene. Instead of loading a scene, it ends the wave in place: it spawns a
/// touch-to-load prefab, can destroy every Spawner-tagged object, destroys one DestroyThis-tagged
/// object, and spawns an elite enemy after a wait.
/// </summary>
public class CountEnemiesOnSceneSpawnDestroy : MonoBehaviour {
	public bool wantToCountEnemiesOnScene = false; 
	public int numEnemiesOnSceneToWin;
	public static int numEnemiesOnScene;
	bool startCountingEnemies;
	bool stopDoingThis;
	GameObject[] enemyList;
	public float timeToWaitBeforeCountingBegins = 30;
	[SerializeField] protected GameObject touchToLoadLevelPrefab;
	[SerializeField] protected GameObject eliteEnemyPrefab;
	public bool killAllSpawners = true;
	public float secondsToWaitBeforeLevelComplete = 1.0f;
	// Use this for initialization
	protected IEnumerator Start () {
		yield return new WaitForSeconds (timeToWaitBeforeCountingBegins);
		this.startCountingEnemies = true;
	}
	protected IEnumerator LevelComplete () {
		// Update starts this coroutine every frame while the win condition holds. The flag is set
		// before the first yield, so only the first run does anything.
		if(stopDoingThis == false){
			this.stopDoingThis = true;
			// This spawns one unit toward negative z from this object's position; the elite enemy
			// below uses the same offset.
			var touchSticker = Instantiate(touchToLoadLevelPrefab, this.transform.position - Vector3.forward, Quaternion.identity); // Touch to refresh sticker
			if(killAllSpawners == true){
				Debug.Log("Killed All Spawners");
				GameObject[] gos = GameObject.FindGameObjectsWithTag("Spawner");
				foreach (GameObject go in gos) {
					Destroy(go.gameObject);
				}
			}
			// FindWithTag returns a single object, so at most one DestroyThis object is removed
			// here.
			GameObject parentTagObject = GameObject.FindWithTag("DestroyThis");
			Destroy(parentTagObject);
			Debug.Log("Destroying those tagged DestroyThis");
			yield return new WaitForSeconds (secondsToWaitBeforeLevelComplete);
			Debug.Log("Elite enemy spawned");
			var randomSpawn = Instantiate(eliteEnemyPrefab, this.transform.position - Vector3.forward, Quaternion.identity); // Elite enemy
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( wantToCountEnemiesOnScene == true ) {
			if( startCountingEnemies == true ){
				enemyList = GameObject.FindGameObjectsWithTag("Enemy");
				numEnemiesOnScene = enemyList.Length;
				if( numEnemiesOnSceneToWin >= numEnemiesOnScene ){
					StartCoroutine( LevelComplete() );
				}
			}
		}
	}
}
