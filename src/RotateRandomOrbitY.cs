using UnityEngine;

/// <summary>
/// Bobs the object along world Y with a speed and amplitude rolled once in Start. The sine is
/// applied as an offset that is removed and reapplied each frame, not measured from a fixed centre.
/// </summary>
public class RotateRandomOrbitY : MonoBehaviour {

	public float speed = 2.0f;
	public float radius = 2.0f;
    public float minSpeed = 2.0f;
    public float maxSpeed = 3.0f;
    public float minRadius = 3.0f;
    public float maxRadius = 4.0f;
    private Vector3 offsetPosition = Vector3.zero;
    private float time;

    // Use this for initialization
    protected void Start ()
    {
        speed = Random.Range(minSpeed, maxSpeed);
        radius = Random.Range(minRadius, maxRadius);
    }
	

    // Update is called once per frame
    protected void Update()
    {
        // Subtracting last frame's offset recovers the underlying position, so other scripts or
        // physics can still move the object while the bob rides on top.
        Vector3 nonOffsetPosition = transform.position - offsetPosition; // remove old offset
        offsetPosition = new Vector3(0, Mathf.Sin(time) * radius, 0);
        transform.position = nonOffsetPosition + offsetPosition;
        time += speed*Time.deltaTime;
	}
}
