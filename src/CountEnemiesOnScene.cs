using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After an initial delay, counts Enemy-tagged objects every frame into the static
/// numEnemiesOnScene. Once the count falls to numEnemiesOnSceneToWin or below, it loads
/// gotoSceneNameOnComplete after a short wait. Counting happens only when wantToCountEnemiesOnScene
/// is set.
/// </summary>
public class CountEnemiesOnScene : MonoBehaviour {
	public bool wantToCountEnemiesOnScene = false; 
	public int numEnemiesOnSceneToWin;
	public static int numEnemiesOnScene;
	bool startCountingEnemies;
	GameObject[] enemyList;
	public float timeToWaitBeforeCountingBegins = 30;
	public float secondsToWaitBeforeLevelComplete = 1.0f;
	public string gotoSceneNameOnComplete;
	// Use this for initialization
	protected IEnumerator Start () {
		// Unity runs an IEnumerator Start as a coroutine, so counting stays off for this many
		// seconds.
		yield return new WaitForSeconds (timeToWaitBeforeCountingBegins);
		this.startCountingEnemies = true;
	}
	protected IEnumerator LevelComplete () {
		yield return new WaitForSeconds (secondsToWaitBeforeLevelComplete);
		SceneManager.LoadScene(gotoSceneNameOnComplete);
	}
	
	// Update is called once per frame
	void Update () {
		if( wantToCountEnemiesOnScene == true ) {
			if( startCountingEnemies == true ){
				enemyList = GameObject.FindGameObjectsWithTag("Enemy");
				numEnemiesOnScene = enemyList.Length;
				// Example: with numEnemiesOnSceneToWin 0, completion starts once no Enemy-tagged
				// objects remain; this check repeats each frame while it holds.
				if( numEnemiesOnSceneToWin >= numEnemiesOnScene ){
					StartCoroutine( LevelComplete() );
				}
			}
		}
	}
}
