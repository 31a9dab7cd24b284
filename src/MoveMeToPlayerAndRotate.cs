using UnityEngine;

public class MoveMeToPlayerAndRotate : MonoBehaviour {

	GameObject findPlayer;

	// Use this for initialization
	void Start () {
		FindPlayer();
	}

	void FindPlayer(){
		findPlayer = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (findPlayer != null) {
			transform.position = findPlayer.transform.position;
			// Copies rotation as well as position, so this object fully mirrors the player.
			transform.rotation = findPlayer.transform.rotation;
		}

		FindPlayer();

	}
}
