using UnityEngine;

public class MoveMeToPlayer : MonoBehaviour {

	GameObject findPlayer;

	// Use this for initialization
	void Start () {
		FindPlayer();
	}

	void FindPlayer(){
		// Player is looked up again every frame, so a respawned player is picked up. FindWithTag
		// runs each frame.
		findPlayer = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// While no player exists, the object stays where it last was.
		if (findPlayer != null) {
			transform.position = findPlayer.transform.position;
		}

		FindPlayer();

	}
}
