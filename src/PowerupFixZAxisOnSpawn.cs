/*
 * Pins the object's z position to zAxisPosition at start and then once a second, keeping x and y.
 */
using UnityEngine;

public class PowerupFixZAxisOnSpawn : MonoBehaviour {

	public float zAxisPosition = 0.75f;


	void Start () {

		// A delay of 0 runs the first fix at once; any later z drift can last up to a second.
		InvokeRepeating("fixZTransform", 0.0f, 1.0f);
	
	}

	private void fixZTransform() {

		transform.position = new Vector3(transform.position.x, transform.position.y, zAxisPosition);

	
	}

}
