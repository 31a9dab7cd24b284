using UnityEngine;

public class MagnetActions_CS : MonoBehaviour {

	public Vector3 newPosition;
	private Transform trans;
	// Use this for initialization
	
	void Awake() {
		trans = transform;
	}

	// Update is called once per frame
	void Update () {
		//Slowly move magnet towards the new position
		trans.position = Vector3.Lerp (trans.position, newPosition, Time.deltaTime*1.5f);

		//Snaps the magnet to the new position when it gets close enough
		if (Mathf.Abs (newPosition.x - trans.position.x) < 0.05) {
			trans.position = newPosition;
		}
	}
	
	void OnTriggerEnter (Collider other){
		if (other.tag == "Coin"){
			Destroy (other.gameObject);
		}
	}
}
