/*
 * Moves the object around its start position. X and Z trace a circle of the rolled radius, or an
 * ellipse when stretch is not 1, while Y bobs YTimeBoost times faster with the rolled amplitude
 * Yradius.
 */
using UnityEngine;

public class RotateRandomOrbitXZandY : MonoBehaviour {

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

    private Vector3 centerPosition;
    private float time;
    
    protected void Start ()
    {
        centerPosition = transform.position;
        speed = Random.Range(minSpeed, maxSpeed);
        radius = Random.Range(minRadius, maxRadius);
        Yspeed = Random.Range(YminSpeed, YmaxSpeed);
        Yradius = Random.Range(YminRadius, YmaxRadius);
    }
    
    protected void Update ()
    {
        // With radius 3 and stretch 2, X reaches ±6 and Z reaches ±3; at time 0 the offset is (0,
        // 0, radius).
        transform.position = new Vector3(Mathf.Sin(time) * radius* stretch, Mathf.Sin(time * YTimeBoost) * Yradius, Mathf.Cos(time) * radius) + centerPosition;

      
        time += speed*Time.deltaTime;
    }
}
