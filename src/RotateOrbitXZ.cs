using UnityEngine;

public class RotateOrbitXZ : MonoBehaviour {

	public float speed = 2.0f;
	public float radius = 2.0f;
	private Vector3 centerPosition;
	private float time;

	// Use this for initialization
	protected void Start ()
    {
		// The orbit circles the start position, so anything else moving this object is overwritten
		// each frame.
		centerPosition = transform.position;
	}
	
	// Update is called once per frame
	protected void Update ()
    {
		// Sin on x and Cos on z trace a circle of the given radius; speed is in radians per
		// second.
		transform.position = new Vector3(Mathf.Sin(time) * radius,0, Mathf.Cos(time) * radius) + centerPosition;
		time += speed*Time.deltaTime;
	}
}
