using UnityEngine;

public class LookAtCameraRestricted : MonoBehaviour {

	private Transform _cameraTransform;
	private Transform _transform;


	// Use this for initialization
	void Start () {
		// Needs a child named "Invisible Target" under the main camera, or Start throws.
		_cameraTransform = Camera.main.transform.Find ("Invisible Target").transform;
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {

		_transform.LookAt(_cameraTransform);

		//limit rotation
		transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.x);
	}
}
