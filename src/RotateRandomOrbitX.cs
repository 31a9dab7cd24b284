/*
 * Swings the object along world X around its starting position; Start rolls the speed and
 * amplitude once and overwrites the public speed and radius.
 */
using UnityEngine;

public class RotateRandomOrbitX : MonoBehaviour {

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
		transform.position = new Vector3(Mathf.Sin(time) * radius, 0, 0) + centerPosition;
		// time is a phase in radians; speed 2 gives a full swing every π seconds, about 3.14.
		time += speed*Time.deltaTime;
	}
}
