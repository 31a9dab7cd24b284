using UnityEngine;

/// <summary>
/// Swings the object along world Z around its starting position; Start rolls the speed and
/// amplitude once and overwrites the public speed and radius.
/// </summary>
public class RotateRandomOrbitZ : MonoBehaviour {

	public float speed = 2.0f;
	public float radius = 2.0f;
    public float minSpeed = 2.0f;
    public float maxSpeed = 3.0f;
    public float minRadius = 3.0f;
    public float maxRadius = 4.0f;
    private Vector3 centerPosition;
	private float time;

	// Use this for initialization
	protected void Start ()
    {
		centerPosition = transform.position;
        speed = Random.Range(minSpeed, maxSpeed);
        radius = Random.Range(minRadius, maxRadius);
	}
	
	// Update is called once per frame
	protected void Update ()
    {
		// The offset is radius times sin(time), so the object starts at the centre and first moves
		// toward positive Z.
		transform.position = new Vector3(0, 0, Mathf.Sin(time) * radius) + centerPosition;
		time += speed*Time.deltaTime;
	}
}
