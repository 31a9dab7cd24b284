using UnityEngine;

public class LookAtInvisibleCameraTarget : MonoBehaviour {

	private Transform _cameraTransform;
	private Transform _transform;

	// Use this for initialization
	void Start () {

		// Depends on the main camera having a child named "Invisible Target".
		_cameraTransform = Camera.main.transform.Find ("Invisible Target").transform;
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {

		_transform.LookAt(_cameraTransform);
	}
}
