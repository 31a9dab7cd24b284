using UnityEngine;

/// <summary>
/// Moves the object on a figure around its start position. X swings with amplitude radius times
/// stretch, Y swings YTimeBoost times faster with amplitude Yradius, and Z is offset by fixedZ.
/// Start rolls the speed and both radii once.
/// </summary>
public class RotateRandomOrbitXYfixedZ : MonoBehaviour {

	public float speed = 2.0f;
	public float radius = 2.0f;
    public float stretch = 1.0f;
    public float minSpeed = 2.0f;
    public float maxSpeed = 3.0f;
    public float minRadius = 3.0f;
    public float maxRadius = 4.0f;

    public float Yspeed = 2.0f;
    public float Yradius = 2.0f;
    public float Ystretch = 1.0f;
    public float YminSpeed = 2.0f;
    public float YmaxSpeed = 3.0f;
    public float YminRadius = 3.0f;
    public float YmaxRadius = 4.0f;
    public float YTimeBoost = 10.0f;

    public float fixedZ = 0.1f;

    private Vector3 centerPosition;
	private float time;

    // Use this for initialization
    protected void Start ()
    {
		// The centre is captured once, so if the object is moved elsewhere, the next frame puts it
		// back on its path.
		centerPosition = transform.position;
        speed = Random.Range(minSpeed, maxSpeed);
        radius = Random.Range(minRadius, maxRadius);
        Yspeed = Random.Range(YminSpeed, YmaxSpeed);
        Yradius = Random.Range(YminRadius, YmaxRadius);
    }
	
	// Update is called once per frame
	protected void Update ()
    {
		// Both axes share one phase, so with YTimeBoost 10, Y completes ten cycles per X cycle;
		// fixedZ is added to the start Z and is not an absolute Z.
		transform.position = new Vector3(Mathf.Sin(time) * radius* stretch, Mathf.Sin(time * YTimeBoost) * Yradius, fixedZ) + centerPosition;

		time += speed*Time.deltaTime;
	}
}
