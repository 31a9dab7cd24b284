/*
 * Acts as a trigger zone that pushes every rigidbody inside it along this object's local forward
 * axis on each physics step.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class EnemyPusherAlt : MonoBehaviour
{
	public float pushForce;

	void Awake()
	{
		// Set here, so the BoxCollider becomes a trigger whatever the prefab setting is.
		GetComponent<Collider>().isTrigger = true;
	}

	void OnTriggerStay (Collider other)
	{
		if(other.GetComponent<Rigidbody>())
		{
			other.GetComponent<Rigidbody>().AddForce(transform.forward * pushForce);
		}
	}

	void OnTriggerExit (Collider other)
	{
	}
}
