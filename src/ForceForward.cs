/*
 * Replaces rb with this object's Rigidbody in Start, then pushes it along its forward axis every
 * rendered frame.
 */
using UnityEngine;

public class ForceForward : MonoBehaviour
{
	public float thrust;
	public Rigidbody rb;

	void Start ()
	{
		rb = GetComponent <Rigidbody>();
	}

	void Update ()
	{
		rb.AddForce (transform.forward * thrust);
	}
}
