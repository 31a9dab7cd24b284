using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	private Transform _cameraTransform;

	private Transform _transform;

	// Use this for initialization
	void Start () {

		// Camera.main is cached once, so a later change of main camera is not followed.
		_cameraTransform = Camera.main.transform;

		_transform = transform;

	}
	
	// Update is called once per frame
	void Update (){

		// Turns the object's forward (+Z) toward the camera each frame.
		_transform.LookAt(_cameraTransform);
	}
}
