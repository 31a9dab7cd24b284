/*
 * On Awake, sets the local position to the parent's local x and y plus random offsets, with z a
 * plain random value. Needs a parent, since transform.parent is read directly.
 */
using UnityEngine;

public class MoveMeToRandomXYZOffsetOfParent : MonoBehaviour {

	public float minX = 1.0f;
	public float minY = 10.0f;
	public float minZ = 1.0f;

	public float maxX = 100.0f;
	public float maxY = 10.0f;
	public float maxZ = 100.0f;

	void Awake () {

		transform.localPosition = new Vector3(Random.Range(minX, maxX)+transform.parent.localPosition.x, Random.Range(minY, maxY)+transform.parent.localPosition.y, Random.Range(minZ, maxZ));
		
	}

	// Update is called once per frame
	void Update () {

	}
}
