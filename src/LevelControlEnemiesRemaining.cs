using UnityEngine;
using UnityEngine.UI;

public class LevelControlEnemiesRemaining : MonoBehaviour {

	public int TotalNumberOfEnemiesToKill;

	public Text enemiesRemainingTextUI;
	//When the level is loaded, show on the screen
	// Use this for initialization
	void Start () {
		enemiesRemainingTextUI.text = TotalNumberOfEnemiesToKill.ToString();

	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame from the shared kill counter, so kills made by any script show up
		// without an event hookup.
		int numberOfBaddiesRemaining = TotalNumberOfEnemiesToKill - LevelControl.killsOnThisLevel;

		// More kills than the target would give a negative count; the display stops at 0.
		if(numberOfBaddiesRemaining < 0){
			numberOfBaddiesRemaining = 0;
		}

		enemiesRemainingTextUI.text = numberOfBaddiesRemaining.ToString();


	}
}
