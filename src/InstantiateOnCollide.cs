/*
 * Makes its collider a trigger, then spawns the prefab on every trigger entry.
 */
using UnityEngine;

public class InstantiateOnCollide : MonoBehaviour
{
	public GameObject myPrefab;

	void Awake(){

		GetComponent<Collider>().isTrigger = true;
	}

	void OnTriggerEnter(Collider other)
	{
		GameObject go = Instantiate(myPrefab, transform.position - Vector3.forward, Quaternion.identity);
	}
}
